/*
 * Keeps on-screen markers lined up with players each frame: ground flags and screen-space head
 * flags for up to four receivers, a user-control flag, a ball-holder head flag and one shadow per
 * player. Other code binds a player to a marker with the show methods and frees it with the hide
 * methods. LateUpdate, which Unity runs after every Update, copies the bound players' x and z to
 * the markers and keeps each marker's own height. init must run before LateUpdate reads players,
 * because shadows are indexed in parallel with that array.
 */
using UnityEngine;

public class SceneFlag : MonoInstance<SceneFlag>
{
    public const int MAX_RECEIVER_COUNT = 4;
    public GameObject ojShadows = null;
    public Transform[] shadows = null;
    public Player[] players = null;
    public Transform scrimmageLine = null;
    public Transform targetLine = null;
    public Transform[] runPosFlagList;
	public Transform[] runPosHeadFlagList;
	public Material matRedPosFlag = null;
	public Material matGreenPosFlag = null;
	public Texture textureRedFlag = null;
	public Texture textureGreenFlag = null;

    /// <summary>
    /// Slot i binds a player to runPosFlagList[i] and runPosHeadFlagList[i]; a null slot is free
    /// and is skipped in LateUpdate.
    /// </summary>
    Player[] runPosList = new Player[MAX_RECEIVER_COUNT];
	Transform userCtrl = null;
    public Transform userFlag = null;
	public Transform ballHolderFlag = null;
    Player ballHolder = null;

	public Camera mainCamera = null;
	public bool isUserFlagLookTarget = false;
    /// <summary>
    /// Gates how often isReady lets LateUpdate turn the user flag toward the ball holder; it is
    /// constructed with a 0.2 period.
    /// </summary>
    public Regulator timeRegulator = new Regulator(0.2f);

    void Start()
    {

    }

    void Update()
    {

    }

    public void LateUpdate()
    {
        for (int i = 0; i < runPosList.Length; ++i)
        {
            if (runPosList[i] != null)
            {
                runPosFlagList[i].position = new Vector3(runPosList[i].transform.position.x, runPosFlagList[i].position.y, runPosList[i].transform.position.z);
				setPlayerHeadFlag(runPosList[i].transform, runPosHeadFlagList[i]);
            }
        }

        // Relies on userCtrl having been set by a showUserFlag overload before the flag was made
        // active.
        if (userFlag.gameObject.active == true)
        {
            userFlag.position = new Vector3(userCtrl.position.x, userFlag.position.y, userCtrl.position.z);
        }

        if (ballHolder != null)
        {
			setPlayerHeadFlag(ballHolder.transform, ballHolderFlag);
        }

        // Shadow i follows player i, so shadows needs at least players.Length entries.
        for(int i = 0 ; i < players.Length; ++i)
        {
            shadows[i].position = new Vector3(players[i].transform.position.x, shadows[i].position.y, players[i].transform.position.z);
        }


		if (isUserFlagLookTarget && ballHolder != null && userCtrl != null && timeRegulator.isReady(Time.deltaTime))
		{
			// The look vector runs from the ball holder to the user, so the flag's forward points
			// away from the ball holder.
			userFlag.rotation = Quaternion.LookRotation(-ballHolder.transform.position + userCtrl.position);
		}
    }

	/// <summary>
	/// Places a head flag in normalized screen coordinates, aiming 1.8 units above the player along
	/// its up axis, and keeps the flag's z. x is clamped to 0..1. A target 90 degrees or more off
	/// the camera's forward is dropped to the bottom edge with x mirrored.
	/// </summary>
	private void setPlayerHeadFlag(Transform player, Transform headFlag)
	{
		Vector3 p = mainCamera.WorldToScreenPoint(player.position + player.up * 1.8f);

		float x = Mathf.Clamp01(p.x / Screen.width);
		
		//计算目标与摄像机的夹角
		float angle = Vector3.Angle(mainCamera.transform.forward, player.position - mainCamera.transform.position);
		
		float y = p.y / Screen.height;

		if(angle < 90)
		{
			float fieldOfView = mainCamera.fieldOfView;
			// Between the field of view and 90 degrees off-axis, y shrinks linearly toward 0.
			// Example: fieldOfView 60 and angle 75 give d = 15/30 = 0.5, so y is halved.
			if(angle > fieldOfView)
			{
				float d = (angle - fieldOfView) / (90 - fieldOfView);

				y *= 1 - d ;
			}
		}
		else
		{
			y = 0;
			x = 1 - x;
		}

		headFlag.position = new Vector3(x, y, headFlag.position.z);
	}


    /// <summary>
    /// Fills players with the blue team first and then the red team from index 0, and allocates 12
    /// slots if the inspector array is empty. The team-flag overloads of showShadow and hideShadow
    /// add 6 for the non-user side, which matches this order only when blue has six players.
    /// </summary>
    public void init()
    {
        if (players.Length == 0)
        {
            players = new Player[12];
        }

        int index = 0;

        foreach (Player p in Stadium.getInstance().blueTeam.players)
        {
            players[index ++] = p;
        }

        foreach (Player p in Stadium.getInstance().redTeam.players)
        {
            players[index++] = p;
        }

        showShadow();
    }

    /// <summary>
    /// Hides every marker and clears all bindings so LateUpdate stops tracking anything. It also
    /// stops the ball-holder flag's animation and turns off the look-at mode.
    /// </summary>
    public void reset()
    {
        for (int i = 0; i < runPosFlagList.Length; ++i )
        {
            runPosFlagList[i].gameObject.active = false;
			runPosHeadFlagList[i].gameObject.active = false;
        }

        for (int i = 0; i < runPosList.Length; ++i)
        {
            runPosList[i] = null;
        }

        scrimmageLine.gameObject.active = false;
        targetLine.gameObject.active = false;
        userFlag.gameObject.active = false;
        ballHolderFlag.gameObject.SetActiveRecursively(false);
		ballHolderFlag.animation.Stop();
        ballHolder = null;
		isUserFlagLookTarget = false;
    }

    public void showShadow()
    {
        ojShadows.SetActiveRecursively(true);
    }

    public void hideShadow()
    {
        ojShadows.SetActiveRecursively(false);
    }

    public void hideShadow(bool isUserTeam, int index)
    {
        if (isUserTeam)
        {
            shadows[index].gameObject.active = false;
        }
        else
        {
            shadows[index + 6].gameObject.active = false;
        }
    }

    public void showShadow(bool isUserTeam, int index)
    {
        if (isUserTeam)
        {
            shadows[index].gameObject.active = true;
        }
        else
        {
            shadows[index + 6].gameObject.active = true;
        }
    }

    public void showLine()
    {

        scrimmageLine.gameObject.active = true;
        targetLine.gameObject.active = true;

        scrimmageLine.position = MathHelper.setZ(scrimmageLine.position, Stadium.getInstance().scrimmageLine);
        targetLine.position = MathHelper.setZ(targetLine.position, Stadium.getInstance().targetLine);
    }

    public void hideLine()
    {
        scrimmageLine.gameObject.active = false;
        targetLine.gameObject.active = false;
    }

    public void hideRunPosFlag(int index)
    {
        runPosList[index] = null;
        runPosFlagList[index].gameObject.active = false;
		runPosHeadFlagList[index].gameObject.active = false;
    }

    /// <summary>
    /// Takes the first free slot and returns its index for later setRunPosFlagState and
    /// hideRunPosFlag calls. When all MAX_RECEIVER_COUNT slots are taken, nothing is bound and 0 is
    /// returned.
    /// </summary>
    public int showRunPosFlag(Player player)
    {
        for (int i = 0; i < runPosList.Length; ++i)
        {
            if (runPosList[i] == null)
            {
                runPosList[i] = player;
                runPosFlagList[i].gameObject.active = true;
				runPosHeadFlagList[i].gameObject.active = true;
                return i;
            }
        }

        return 0;
    }

    public void setRunPosFlagState(int index, bool isGreen)
    {
        if (isGreen)
        {
            runPosFlagList[index].renderer.material = matGreenPosFlag;
            runPosHeadFlagList[index].guiTexture.texture = textureGreenFlag;
        }
        else
        {
            runPosFlagList[index].renderer.material = matRedPosFlag;
            runPosHeadFlagList[index].guiTexture.texture = textureRedFlag;
        }
    }
 
    public void showUserFlag()
    {
        userFlag.gameObject.active = true;

        Team t = Stadium.getInstance().blueTeam;
        // The user's player is the blue team member at the formation's userIndex. The flag faces
        // against the team's attack direction, backward for a FORWARD attack.
        userCtrl = t.players[t.formation.userIndex].transform;
		userFlag.position = new Vector3(userCtrl.position.x, userFlag.position.y, userCtrl.position.z);
		if (t.attackDirection == AttackDirection.FORWARD)
        {
			userFlag.rotation = Quaternion.LookRotation(Vector3.back);
        }
        else
        {
			userFlag.rotation = Quaternion.LookRotation(Vector3.forward);
        }

		isUserFlagLookTarget = false;
    }

    public void showUserFlag(Player user)
    {
        userFlag.gameObject.active = true;

        userCtrl = user.transform;
        userFlag.position = new Vector3(userCtrl.position.x, userFlag.position.y, userCtrl.position.z);
		userFlag.rotation = Quaternion.LookRotation(-user.getAttackDirectionVector3());

        // A defending user gets a flag that LateUpdate keeps turning away from the ball holder. An
        // attacking user keeps the fixed rotation set above.
        if (!user.isOffensive())
        {
            isUserFlagLookTarget = true;
        }
        else
        {
            isUserFlagLookTarget = false;
        }
    }

    public void hideUserFlag()
    {
        userFlag.gameObject.active = false;
    }

    public void showBallHolderFlag(Player _ballHolder)
    {
        ballHolder = _ballHolder;
        ballHolderFlag.gameObject.SetActiveRecursively(true);
		ballHolderFlag.animation.Play();

    }

    public void hideBallHolderFlag()
    {
        ballHolderFlag.gameObject.SetActiveRecursively(false);
        ballHolderFlag.animation.Stop();
        ballHolder = null;
    }
}
