using UnityEngine;

/// <summary>
/// Pre-snap stance: waits for MSG_START_GAME, then after a short delay switches to the role for the
/// play.
/// </summary>
public class SnapReadyRole : BaseRole
{
	public Regulator timeRegulator = new Regulator(1f);
	public bool isStartGame = false;
	public bool delayStarIdleOver = false;
	public override void start(Player owner)
	{
		base.start(owner);
	}

	public override void enter(Player owner)
	{
		base.enter (owner);
		// A random 0 to 0.5 s delay staggers when the players switch idle animations.
		timeRegulator.setTimePeriod (Random.Range(0,0.5f));
		timeRegulator.reset ();
		isStartGame = false;
		delayStarIdleOver=false;
		// Idle type 3 is set at once, and delayStarIdleOver skips the delayed switch in update.
		if(player.readyIdleType == 3)
		{
			animationCtrl.blendIdle(player.readyIdleType);
			delayStarIdleOver = true;
		}else
		{
			animationCtrl.blendIdle ();
		}
	}

	public override void exit ()
	{

	}

	public override void onMessage(Telegram telegram)
	{
		if(telegram.message == MessageType.MSG_START_GAME)
		{
			isStartGame = true;

			if(player.originType == RoleType.RESIST 
			   && !GameData.isInTutorial)
			{
				// Blockers react at once at the snap, except in the tutorial.
				timeRegulator.setTimePeriod (0);
			}else
			{
				// start game delay a bit 
				timeRegulator.setTimePeriod (Random.Range(0.3f,0.8f));
			}

			// On defence before the wave is done, player 0 (when the opponent runs right) or
			// player 5 (otherwise) moves at once. The same pair is chosen for LB_RUN_TO_POS in
			// update.
			if(!player.team.isCompleteWave && !player.isOffensive()
			   && player.team.opponent.isRunRightAttack && player.indexInTeam == 0)
			{
				timeRegulator.setTimePeriod(0);
			}else if(!player.team.isCompleteWave && !player.isOffensive()
			         && !player.team.opponent.isRunRightAttack && player.indexInTeam == 5)
			{
				timeRegulator.setTimePeriod(0);
			}
			timeRegulator.reset();
		}
		if(telegram.message == MessageType.MSG_RESIST_YOU)
		{
			// enemy resist me, need to response it
			// that means offensive team will protect him/herself
			MessageDispatcher.sendMessage(player,telegram.sender, MessageType.MSG_CAN_RESIST);
			player.changeRole(RoleType.BLOCKED);
		}
	}

	public override void update(float deltaTime)
	{
		// The regulator is reused for the snap delay, so a snap message before this fires changes
		// the pending idle switch delay too.
		if(!delayStarIdleOver && timeRegulator.isReady(deltaTime))
		{
			animationCtrl.blendIdle(player.readyIdleType);
			delayStarIdleOver = true;
		}
		if(isStartGame && timeRegulator.isReady(deltaTime))
		{
			isStartGame = false;
			// do not for user in field_goal and pass
			if(player.team.isUserTeam && player.indexInTeam == player.team.formation.userIndex
				&& Stadium.getInstance().offensiveType != OffensiveType.FIELD_GOAL
			   && Stadium.getInstance().offensiveType != OffensiveType.PASS)
			{
				player.changeRole(RoleType.USER);
				return;
			}
			// if in on the defensive then will look for someone to blitz
			if(!player.isOffensive() && player.runPath != null && player.runPath.Length != 0)
			{
				player.changeRole(RoleType.BLITZ);
			}else{
				// if in on the offensive then will look for someone to wave
				bool needToWave = false;
				if(!player.team.isCompleteWave && !player.isOffensive() 
				   && player.team.isPlayerInWaveList(player.indexInTeam))
				{
					if((player.team.opponent.isRunRightAttack && player.indexInTeam == 0)
					   || (!player.team.opponent.isRunRightAttack && player.indexInTeam == 5))
					{
						needToWave = true;
					}
				}

				if(needToWave)
				{
					player.changeRole(RoleType.LB_RUN_TO_POS);
				}else{
					player.revertToOrigeRole();
				}
			}
		}
	}
}
