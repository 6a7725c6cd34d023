/*
 * Delivers Telegram messages synchronously. Every send builds a Telegram stamped with Time.time
 * and calls handleMessage at once, so handlers run inside the sender's call. broadcastMessage maps
 * a MessageSendTarget either to per-player broadcasts, with one telegram per team member, or to
 * team-level sends, with one telegram whose receiver is null. Sides are chosen by checking whether
 * the sender is in the red team of the Stadium singleton.
 */
using UnityEngine;

#region Telegram definition
public class Telegram
{
    public Player sender;
    public Player receiver;
    public MessageType message;
    /// <summary>
    /// Time.time at creation; the default constructor sets -1 instead.
    /// </summary>
    public float dispatchTime;

    /// <summary>
    /// Optional payload with no fixed type; receivers cast it to whatever the message type implies.
    /// </summary>
    public object extraInfo;

    public Telegram()
    {
        sender = null;
        receiver = null;
        message = MessageType.NULL;
        dispatchTime = -1;
    }

    public Telegram(Player sender, Player receiver, MessageType msg, float time)
    {
        this.sender = sender;
        this.receiver = receiver;
        message = msg;
        dispatchTime = time;
    }

    public Telegram(Player sender, Player receiver, MessageType msg, float time, object extraInfo)
    {
        this.sender = sender;
        this.receiver = receiver;
        message = msg;
        dispatchTime = time;
        this.extraInfo = extraInfo;
    }
}

#endregion

public class MessageDispatcher
{

    public static void sendMessage(Player sender, Player receiver, MessageType type)
    {
        Telegram telegram = new Telegram(sender, receiver, type, Time.time);
        receiver.handleMessage(telegram);
    }

    public static void sendMessage(Player sender, Player receiver, MessageType type, object extroInfo)
    {
        Telegram telegram = new Telegram(sender, receiver, type, Time.time);
        // Same result as the five-argument constructor: the payload is attached after
        // construction.
        telegram.extraInfo = extroInfo;
        receiver.handleMessage(telegram);
    }

    public static void broadcastMessage(Player sender, MessageSendTarget target, MessageType type)
    {
        switch (target)
        {
            case MessageSendTarget.ALL_PLAYERS:
                broadcastToRedTeam(sender, type);
                broadcastToBlueTeam(sender, type);
                break;
            case MessageSendTarget.ALL_TEAMMATES:
                // A sender not found in the red team is treated as blue, both here and for the
                // other team-relative targets.
                if (isInRedTeam(sender))
                {
                    broadcastToRedTeam(sender, type);
                }
                else
                {
                    broadcastToBlueTeam(sender, type);
                }
                break;
            case MessageSendTarget.ALL_OPPONENTS:
                if (isInRedTeam(sender))
                {
                    broadcastToBlueTeam(sender, type);
                }
                else
                {
                    broadcastToRedTeam(sender, type);
                }
                break;
            // Unlike ALL_PLAYERS, this addresses the two team objects themselves, not their
            // players.
            case MessageSendTarget.BOTH_TEAMS:
                sendToRedTeam(sender, type);
                sendToBlueTeam(sender, type);
                break;
            case MessageSendTarget.MY_TEAM:
                if (isInRedTeam(sender))
                {
                    sendToRedTeam(sender, type);
                }
                else
                {
                    sendToBlueTeam(sender, type);
                }
                break;
            case MessageSendTarget.OPPONENT_TEAM:
                if (isInRedTeam(sender))
                {
                    sendToBlueTeam(sender, type);
                }
                else
                {
                    sendToRedTeam(sender, type);
                }
                break;
            case MessageSendTarget.STADIUM:
                sendToStadium(sender, type);
                break;
            // Order of delivery: red players, blue players, red team, blue team, then the stadium.
            case MessageSendTarget.ALL:
                broadcastToRedTeam(sender, type);
                broadcastToBlueTeam(sender, type);
                sendToRedTeam(sender, type);
                sendToBlueTeam(sender, type);
                sendToStadium(sender, type);
                break;
        }
    }


    #region
    static bool isInRedTeam(Player player)
    {
        return Stadium.getInstance().redTeam.isPlayerInTeam(player);
    }

    static bool isInBlueTeam(Player player)
    {
        return Stadium.getInstance().blueTeam.isPlayerInTeam(player);
    }

    static void broadcastToRedTeam(Player sender, MessageType type)
    {
        foreach (Player player in Stadium.getInstance().redTeam.players)
        {
            // A fresh telegram is built per player, so each one names its own receiver.
            Telegram telegram = new Telegram(sender, player, type, Time.time);
            player.handleMessage(telegram);
        }
    }

    static void broadcastToBlueTeam(Player sender, MessageType type)
    {
        foreach (Player player in Stadium.getInstance().blueTeam.players)
        {
            Telegram telegram = new Telegram(sender, player, type, Time.time);
            player.handleMessage(telegram);
        }
    }

    static void sendToRedTeam(Player sender, MessageType type)
    {
        // The receiver is null because the team object handles the message itself.
        Stadium.getInstance().redTeam.handleMessage(new Telegram(sender, null, type, Time.time));
    }

    static void sendToBlueTeam(Player sender, MessageType type)
    {
        Stadium.getInstance().blueTeam.handleMessage(new Telegram(sender, null, type, Time.time));
    }

    static void sendToStadium(Player sender, MessageType type)
    {
        Stadium.getInstance().handleMessage(new Telegram(sender, null, type, Time.time));
    }
    #endregion
}
