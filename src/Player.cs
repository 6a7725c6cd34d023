/*
 * Drives one player whose behaviour lives in a role object from RoleFactory; Update, messages,
 * collisions and triggers are forwarded to the current role. changeRole and changeRoleOrdinal exit
 * and recycle the old role, store it in preRole, then create and enter the new one. Movement is
 * integrated by hand: roles set direction and speed, Update may force a braking stop on sharp
 * turns, and FixedUpdate moves the rigidbody by direction times speed. Most other members read or
 * write shared state on the player's Team and its opponent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	public RoleType currentType;
	public BaseRole currentRole;
	
	public BaseRole preRole;
	
	public AnimationController animationCtrl;
	
	/// <summary>
	/// The velocity getter multiplies this by speed, so speed is the true magnitude only while this
	/// stays unit length.
	/// </summary>
	public Vector2 direction= Vector2.up;
	
	public float maxSpeed=6;
	public float midSpeed=4;
	public float slowSpeed=2;
	
	public Team team;
	
	public Player target;
	public Vector3 targetPos;
	public float speed;
	
	public SkinnedMeshRenderer ballRender;
	public Transform ballTransform;
	
	public Collider colliderHolder;
	public Collider triggerHolder;
	
	//推接处理，让进攻球员移动的更顺畅
	public AnimationCurve flickCurve;
	
	///<summary>
	/// 球员运行路径
	///</summary>
	public Vector3[] runPath;
	
	public int indexInTeam;
	/// <summary>
	/// 球员天生disaire的角色
	/// </summary>
	public RoleType originType ;
	
	//原始状况的数据，辅助重置用
	private Vector3 originPos;
	private Quaternion originRotation;
	private Player originTarget;
	/// <summary>
	/// 球员的球衣号码
	/// </summary>
	public SkinnedMeshRenderer skinRender;
	public Texture[] clothNumTextures;
	public Texture[] skinTextures;
	
	public LayerMask rayLayer;
	
	/// <summary>
	/// canReceive loops over this array's length, so the destination and flight-time arrays passed
	/// to it need at least nine entries.
	/// </summary>
	public bool[] canReceiveList=new bool[9];
	///<summary>
	/// 防守的准备动作
	///</summary>
	public int readyIdleType;
	//是否碰到了限制区
	public bool isPlayerLayer=true;
	public ReceiveDistanceType receiveDistanceType;//接球员跑到3个传球目标点的时间
	public bool isReceiveNeedTurn;//接球员接某点是否需要转身。
	
	public bool isVisible;//球员是否可见
	
	public bool isActive;//是否开始移动
	
	public Vector2 preDirection;//上一时刻的移动方向
	public float preSpeed;//上一时刻的速度大小
	
	public bool isStoping;//是否正在制动。比如快速跑后来个50度转向。为了速度需要制动
	
	public PosType posType;
	public PassingShowType passingShowType;
	
	public float minReceiveTime;//最小的接球时间。用于界面计算提前出现提示
	
	public bool isLastOneTackle;//是否位置最靠后的追堵者
	
	public bool isOutSide;//是否跑出了边界
	
	public float passWaitTime;//传球准备后会静止一段时间，以便第 一时间尝试拦截
	
	public bool hasPassTackled;//是否传球后做了追堵
	
	public bool isInMoveAnimation;//是否正在播放moving的动画
	
	public bool hasRunPosInRect;//用于标识守队员传球后是否已经达到点
	
	public int offsetTest;
	
	/// <summary>
	/// Leaving outSideRect marks the player as outside, and only entering the rect one unit smaller
	/// on every side clears it. Hovering on the border therefore does not toggle the layer on each
	/// check.
	/// </summary>
	public static Rect outSideRect=new Rect(-25,-55.5f,50,111);
	public static Rect inSideRect=new Rect(-24,-54.5f,48,109);
	
	public Regulator timeRegulator=new Regulator(0.5f);
	//用于持球队员找到防守队员后估算其跑到面前的时间的偏移距离
	public Vector3 offsetForPursue;
	
	/// <summary>
	/// The setter keeps direction and only takes the magnitude, so assigning (3,0,4) sets speed to
	/// 5.
	/// </summary>
	public Vector3 velocity{
		get{
			return MathHelper.vector2To3(direction)*speed;
		}
		set{
			speed=value.magnitude;
		}
	}
	/// <summary>
	/// FixedUpdate clears the rigidbody velocity every step, so the value set here lasts only until
	/// the next physics step.
	/// </summary>
	public void setMoveVelocity(float _speed){
		speed=_speed;
		this.rigidbody.velocity=MathHelper.vector2To3(direction)*speed;
	}
	public void enableCollider(){
		colliderHolder.enabled=true;
	}
	public void disableCollider(){
		colliderHolder.enabled=false;
	}
	public void enableTrigger(){
		if(triggerHolder!=null){
			triggerHolder.enabled=true;	
		}
	}
	public void disableTrigger(){
		if(triggerHolder!=null){
			triggerHolder.enabled=false;
		}
	}
	
	/// <summary>
	/// 在GameObject被实例化的时候调用
	/// </summary>
	void Awake(){
		animationCtrl=this.GetComponent<AnimationController>();
		if(animationCtrl==null){
			if(GameController.isDebugLog){
				Debug.LogError("add AnimationController.cs to "+this.gameObject.name);
			}
		}
	}
	// Use this for initialization
	void Start () {
		// Only in this case are the origin pose and target recorded for reset_2, and the
		// originType role entered.
		if(!GameController.isCreatePlayers){
			this.originPos=this.transform.position;
			this.originRotation=this.transform.rotation;
			this.originTarget=this.target;
			this.rigidbody.velocity=Vector3.zero;
			initRole(originType);
			preRole=null;
			
			if(!isHoldBall()){
				ballRender.enabled=false;	
			} else {
				ballRender.enabled=true;
			}
			
			this.StopAllCoroutines();
		}
	}
	/// <summary>
	/// Keeps the current role and x/z position but clears motion, braking and boundary state. It
	/// also stops coroutines, which cancels any pending delayChangeRole.
	/// </summary>
	public void reset(){
		this.animationCtrl.reset();
		// The rotation must be set first, because direction is read from the new forward below.
		this.transform.rotation=Quaternion.LookRotation(this.getAttackDirectionVector3());
		this.transform.position=MathHelper.setY(this.transform.position, 0);
		direction=MathHelper.vector3To2(this.transform.forward);
		preDirection=direction;
		isStoping=false;
		speed=0;
		preSpeed=0;
		this.rigidbody.velocity=Vector3.zero;
		if(!isHoldBall()){
			ballRender.enabled=false;	
		} else {
			ballRender.enabled=true;
		}
		
		this.StopAllCoroutines();
		disableTrigger();
		isLastOneTackle=false;
		// This is paired with clearing isOutSide so the cached layer flag and the boundary flag
		// agree again.
		this.setColliderLayer(true);
		this.isOutSide=false;
		isInMoveAnimation=false;
		hasPassTackled=false;
		hasRunPosInRect=false;
	}
	void Update () {
		// This mirrors the role's type each frame, and shows FAKE_RECEIVE while there is no role.
		if(currentRole!=null){
			currentType=currentRole.type;
		} else {
			currentType=RoleType.FAKE_RECEIVE;
		}
		if(currentRole!=null){
			// The role runs first, so the braking check below can override the speed it chose for
			// this frame.
			currentRole.update(Time.deltaTime);
		} else {
			if(GameController.isDebugLog){
				Debug.LogError("currentRole is null");
			}
		}
		if(!isStoping){ //如果当前正在制动，就跳过判断
			if(isOffensive()){
				return ;//进攻队的速度不需要顾及那么精细
			}
			if(isRole(RoleType.MAN_MARK) || isRole(RoleType.ZONE_DEFENSE)){
				return ;
			}
			bool isPlayAnim=false;
			// Braking starts only for players moving faster than 3 who turn more than 90 degrees.
			// For example, preSpeed 4 and a heading change from (0,1) to (0,-1) triggers it.
			if(preSpeed>3){
				float angle=Vector3.Angle(preDirection, this.direction);
				if(angle>90){
					this.animationCtrl.runStop(false);
					this.isStoping=true;
					this.speed=0;
					isPlayAnim=true;
				}
			}
			// preDirection stays at the pre-turn heading so the braking branch can compare later
			// headings against it.
			if(!isPlayAnim){
				this.preDirection=this.direction;
			}
			preSpeed=speed;
		} else {
			// Braking ends when the stop animation finishes, or early once the wanted heading is
			// back within 60 degrees of the pre-turn one. Until then speed is forced to 0 every
			// frame.
			if(!animationCtrl.isRunStopPlaying()){
				isStoping=false;
				preDirection=direction;
				preSpeed=speed;
			} else if(Vector3.Angle(preDirection, this.direction)<60){
				this.animationCtrl.stopRunStopAnim();
				isStoping=false;
				preDirection=direction;
				preSpeed=speed;
			} else {
				this.speed=0;
			}
		}
	}
	void FixedUpdate () {
		// Clearing physics velocity means movement comes from direction*speed. For example, speed
		// 6 over a 0.02 s step moves 0.12 units.
		this.rigidbody.velocity=Vector3.zero;
		this.rigidbody.position+=this.velocity*Time.fixedDeltaTime;
		if(timeRegulator.isReady(Time.fixedDeltaTime)){
			if(isOutSide){
				if(MathHelper.isInRect(inSideRect, this.rigidbody.position)){
					this.setColliderLayer(true);
					isOutSide=false;
				}
			} else {
				if(!MathHelper.isInRect(outSideRect, this.rigidbody.position)){
					this.setColliderLayer(false);
					isOutSide=true;
				}
			}
		}
	}
	/// <summary>
	/// Restores the pose and target recorded in Start. If Start skipped recording, those fields
	/// hold their default values.
	/// </summary>
	public void reset_2(){
		this.animationCtrl.reset();
		this.transform.position=this.originPos;
		this.transform.rotation=this.originRotation;
		this.target=this.originTarget;
		this.rigidbody.velocity=Vector3.zero;
		// direction must be read after the rotation is restored.
		direction=MathHelper.vector3To2(this.transform.forward);
		changeRole(originType);
		preRole=null;
		if(!isHoldBall()){
			ballRender.enabled=false;	
		} else {
			ballRender.enabled=true;
		}
		
		this.StopAllCoroutines();
		enableCollider();
		preDirection=direction;
		isStoping=false;
		speed=0;
		preSpeed=0;
	}
	/// <summary>
	/// isPlayerLayer caches the current layer, so the layer is written only on a change, and the
	/// flag must match the collider's real layer.
	/// </summary>
	private void setColliderLayer(bool isPlayer){
		if(isPlayer){
			if(isPlayerLayer){
				return ;
			}
			isPlayerLayer=true;
			colliderHolder.gameObject.layer=LayerGetter.getLayer(MyLayer.PLAYER);
		} else {
			if(!isPlayerLayer){
				return ;
			}
			isPlayerLayer=false;
			colliderHolder.gameObject.layer=LayerGetter.getLayer(MyLayer.PLAYER_OUT_SIDE);
		}
	}
	/// <summary>
	/// Deactivating the object also halts its Update, FixedUpdate and coroutines. The shadow is
	/// addressed by team side and indexInTeam.
	/// </summary>
	public void hidePlayer(){
		this.gameObject.SetActiveRecursively(false);
		SceneFlag.instance.hideShadow(this.team.isUserTeam, this.indexInTeam);
	}
	public void showPlayer(){
		this.gameObject.SetActiveRecursively(true);
		SceneFlag.instance.showShadow(this.team.isUserTeam, this.indexInTeam);
	}
	
	public Vector3 getMoveAnimationVelocity(){
		if(currentRole!=null){
			return this.currentRole.getMoveAnimationVelocity();
		}
		return this.velocity;
	}
	public void pause(){
		// Disabling the component stops Update and FixedUpdate but not running coroutines, so a
		// pending delayed role change can still fire while paused.
		this.enabled=false;
	}
	public void exitPause(){
		this.enabled=true;
	}
	/// <summary>
	/// Unlike changeRole, this does not exit or recycle an existing role.
	/// </summary>
	public void initRole(RoleType type){
		currentRole=RoleFactory.createRole(type, this);
		currentRole.enter(this);
		preRole=null;
	}
	public void delayChangeRole(RoleType type, float delayTime){
		StartCoroutine(waitChangeRole(type, delayTime));
	}
	private IEnumerator waitChangeRole(RoleType type, float delayTime){
		yield return new WaitForSeconds(delayTime);
		changeRole(type);
		
	}

	/// <summary>
	/// preRole keeps the role after it has been recycled; revertToPreRole reads only its type.
	/// </summary>
	public void changeRole(RoleType type){
		
		if(currentRole!=null){
			currentRole.exit();
			RoleFactory.recycle(currentRole);
		}
		preRole=currentRole;
		this.currentRole=RoleFactory.createRole(type, this);
		currentRole.enter(this);
	}
	/// <summary>
	/// 同时转换多个球员的role
	/// </summary>
	/// <param name='players'>
	/// Players.
	/// </param>
	/// <param name='roles'>
	/// Roles.
	/// </param>
	public static void changeRoleOrdinal(Player[] players, RoleType[] roles){
		// Every old role exits before any new role enters, and roles needs at least as many
		// entries as players.
		for(int i=0;i<players.Length;i++){
			if(players[i].currentRole!=null){
				players[i].currentRole.exit();
				RoleFactory.recycle(players[i].currentRole);
			}
		}
		for(int i=0;i<players.Length;i++){
			players[i].preRole=players[i].currentRole;
			players[i].currentRole=RoleFactory.createRole(roles[i], players[i]);
			players[i].currentRole.enter(players[i]);
		}
	}
	public static void changeRoleOrdinal(Player p1, RoleType rt1, Player p2, RoleType rt2){
		if(p1.currentRole!=null){
			p1.currentRole.exit();
			RoleFactory.recycle(p1.currentRole);
		}
		if(p2.currentRole!=null){
			p2.currentRole.exit();
			RoleFactory.recycle(p2.currentRole);
		}
		p1.preRole=p1.currentRole;
		p1.currentRole=RoleFactory.createRole(rt1, p1);
		p1.currentRole.enter(p1);
		
		p2.preRole=p2.currentRole;
		p2.currentRole=RoleFactory.createRole(rt2, p2);
		p2.currentRole.enter(p2);
	}
	public void revertToOrigeRole(){
		// Clearing preRole makes getPreRole return WAIT and leaves nothing for revertToPreRole.
		changeRole(originType);
		preRole=null;
	}
	public RoleType getPreRole(){
		if(preRole!=null){
			return preRole.type;
		}
		return RoleType.WAIT;
	}
	public void revertToPreRole(){
		// This needs a non-null preRole, which initRole, reset_2 and revertToOrigeRole all clear.
		changeRole(preRole.type);
	}
	/// <summary>
	/// 判断当前球员是否是某个角色
	/// </summary>
	/// <param name='type'>
	/// true or false.
	/// </param>
	public bool isRole(RoleType type){
		if(currentRole==null){
			return false;
		}
		if(currentRole.type==type){
			return true;
		}
		return false;
	}
	/// <summary>
	/// 判断当前球员是否持球
	/// </summary>
	/// <returns>
	/// true or false.
	/// </returns>
	public bool isHoldBall(){
		if(team.ballHolder==this){
			return true;
		}
		return false;
	}
	/// <summary>
	/// 判断球员所在的队伍是否为进攻队
	/// </summary>
	/// <returns>
	/// true or false.
	/// </returns>
	public bool isOffensive(){
		return team.inControl();	
	}
	/// <summary>
	/// 获得防守队的所有追堵球员
	/// </summary>
	/// <returns>
	/// The all tackles.
	/// </returns>
	public Player[] getAllTackles(){
		if(isOffensive()){
			// Either way, this returns a copy of the defending team's list.
			return team.opponent.tackles.ToArray();
		}
		return team.tackles.ToArray();
	}
	public void handleMessage(Telegram telegram){
		// Unlike the other forwarders, this assumes a role is set.
		currentRole.onMessage(telegram);
	}
	/// <summary>
	/// 获得所有对手球员
	/// </summary>
	/// <returns>
	/// The all opponents.
	/// </returns>
	public Player[] getAllOpponents(){
		return team.opponent.players;
	}
	/// <summary>
	/// 判断球员是否跨越了交锋线
	/// </summary>
	/// <returns>
	/// true or false.
	/// </returns>
	public bool isBeyongScrimmageLine(){
		if(getAttackDireciton()==AttackDirection.FORWARD){
			if(this.transform.position.z>this.team.stadium.scrimmageLine){
				return true;
			}
			return false;
		}
		// Any direction other than FORWARD counts as attacking toward smaller z. Standing exactly
		// on the line is never beyond it.
		if(this.transform.position.z<this.team.stadium.scrimmageLine){
			return true;
		}
		return false;
	}
	/// <summary>
	/// 判断是否能接到任一目标点的传球
	/// </summary>
	/// <returns>
	/// true or false.
	/// </returns>
	/// <param name="ballDestinationList">Ball destination list.</param>
	/// <param name="ballFlyTimeList">Ball fly time list.</param>
	public bool canReceive(Vector3[] ballDestinationList, float[] ballFlyTimeList){
		bool canAnyReceive=false;
		// 100 is the value left when no target can be reached.
		minReceiveTime=100f;
		for(int i=0;i<canReceiveList.Length;i++){
			//可提前接球的时间
			float extraTimeValue=ballFlyTimeList[i]-ReceiveRole.receiveAnimTimeList[i];
			float needReceiveTime=0;
				
			//如果需要转身
			if(Vector3.Angle(this.transform.forward, ballDestinationList[i]-this.transform.position)>=90){
				extraTimeValue-=ReceiveRole.turnTime;
				needReceiveTime+=ReceiveRole.turnTime;
			}
			
			if(extraTimeValue<=0){
				canReceiveList[i]=false;
				continue;
			}
			
			float distance=Vector3.Distance(this.transform.position, ballDestinationList[i]);
			
			distance-=ReceiveRole.receiveAnimOffsetList[i].z;
			
			if(distance/extraTimeValue<=team.receiveMaxSpeed){
				canReceiveList[i]=true;
				canAnyReceive=true;
				needReceiveTime+=distance/team.receiveMaxSpeed;
				if(minReceiveTime>needReceiveTime){
					minReceiveTime=needReceiveTime;
				}
			} else {
				canReceiveList[i]=false;
			}
		}
		
		return canAnyReceive;
	}
	/// <summary>
	/// 是否当前控制球员
	/// </summary>
	/// <returns>
	/// true or false.
	/// </returns>
	public bool isUser(){
		if(team.userCtrl==this){	
			return true;
		}
		return false;
	}
	/// <summary>
	/// 获得当前控制球员
	/// </summary>
	/// <returns>
	/// The user.
	/// </returns>
	public Player getUser(){
		// This returns the user team's controlled player, whichever team this player is on.
		if(team.isUserTeam){
			return team.userCtrl;
		}
		return team.opponent.userCtrl;
	}
	/// <summary>
	/// 获得持球球员
	/// </summary>
	/// <returns>
	/// The ball holder.
	/// </returns>
	public Player getBallHolder(){
		// The own team's holder is checked first; otherwise the opponent's, which may be null.
		if(team.ballHolder!=null){
			return team.ballHolder;
		}
		return team.opponent.ballHolder;
	}
	/// <summary>
	/// 设置当前球员为持球球员
	/// </summary>
	public void setAsBallHolder(){
		team.ballHolder=this;
		// Clearing the opponent's holder keeps a single holder across both teams.
		team.opponent.ballHolder=null;
	}
	/// <summary>
	/// 获得抢断当前球员的对方防守球员
	/// </summary>
	/// <returns>
	/// The who resist me.
	/// </returns>
	public Player getWhoResistMe(){
		// If several opponents target this player, the last one in the array wins; null if none.
		Player player=null;
		foreach(Player tackle in getAllOpponents()){
			if(tackle.target==this){
				player= tackle;
			}
		}
		return player;
	}
	/// <summary>
	/// 获取队伍参数
	/// </summary>
	/// <returns>
	/// The parameter.
	/// </returns>
	public TeamParameter getParameter(){
		return team.parameter;
	}
	/// <summary>
	/// 获取球的引用
	/// </summary>
	/// <returns>
	/// The ball.
	/// </returns>
	public Rigidbody getBall(){
		return team.stadium.ball;
	}
	/// <summary>
	/// 将当前球员添加到防守队伍中
	/// </summary>
	public void addAsTackle(){
		team.addTackle(this);
	}
	/// <summary>
	/// 将当前球员从防守队伍中移除
	/// </summary>
	public void removeAsTackle(){
		team.removeTackle(this);
	}
	/// <summary>
	/// 获得球场的进攻方向
	/// </summary>
	/// <returns>
	/// The attack direciton.
	/// </returns>
	public AttackDirection getAttackDireciton(){
		return this.team.attackDirection;
	}
	/// <summary>
	/// 获得球场的进攻方向
	/// </summary>
	/// <returns>
	/// The attack direction vector3.
	/// </returns>
	public Vector3 getAttackDirectionVector3(){
		if(team.attackDirection==AttackDirection.FORWARD){
			return Vector3.forward;
		}
		return Vector3.back;
	}
	/// <summary>
	/// 获得传球的允许状态
	/// </summary>
	/// <returns>
	/// true or false.
	/// </returns>
	public bool canPass(){
		return team.canPass;
	}
	
	void OnCollisionEnter(Collision collision){
		if(currentRole!=null){
			currentRole.onCollisionEnter(collision);
		}
	}
	void OnTriggerEnter(Collider other){
		if(currentRole!=null){
			currentRole.onTriggerEnter(other);
		}
	}
	/// <summary>
	/// 按照主客场设置球衣材质
	/// </summary>
	/// <param name='mat'>
	/// Mat.
	/// </param>
	public void setCloth(Material mat){
		this.skinRender.material=mat;
		// Only the first material is replaced; slot 1 gets a random skin texture.
		skinRender.materials[1].mainTexture=skinTextures[Random.Range(0, skinTextures.Length)];
	}
	/// <summary>
	/// 设置皮肤
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	public void setSkin(int index){
		if(index<0 || index>=skinTextures.Length){
			return ;
		}
		skinRender.materials[1].mainTexture=skinTextures[index];
	}
	/// <summary>
	/// 设置球衣上贴的号码
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	public void setNum(int index){
		Material numMat=skinRender.materials[2];
		if(team.isUserTeam){
			numMat.mainTexture=clothNumTextures[0];
		} else {
			numMat.mainTexture=clothNumTextures[1];
		}
		// The number texture is shifted in steps of one eleventh, so index 3 gives offset
		// 3/11≈0.273.
		numMat.mainTextureOffset=new Vector2(index * 1f/11, 0);
	}
	/// <summary>
	/// 获取球员运行路径的下一个路点
	/// </summary>
	/// <returns>
	/// The next path point.
	/// </returns>
	public Vector3 getNextPathPoint(){
		// Element 1 is returned; with no path or a single point, a point one unit ahead along
		// forward is used instead.
		if(runPath==null || runPath.Length<=1){
			return this.transform.position+this.transform.forward;
		}
		return runPath[1];
	}
	/// <summary>
	/// 获取球员当前的状态
	/// </summary>
	/// <returns>
	/// The player state.
	/// </returns>
	public PlayerState getPlayerState(){
		if(currentRole!=null){
			return currentRole.getPlayerState();
		}
		return PlayerState.IDLE;
	}
	public int getCurrentRoleState(){
		if(currentRole!=null){
			return currentRole.getRoleState();
		}
		// -1 means there is no current role.
		return -1;
	}
	/// <summary>
	/// 设置追赶的目标
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	public void pursue(Player other){
		// The target is set before changeRole, so the new role's enter can already read it.
		this.target=other;
		changeRole(RoleType.PURSUE);
	}
	public void moveToPos(Vector3 pos){
		targetPos=pos;
		changeRole(RoleType.MOVE_TO_POS);
	}
	public void pushOther(Player other){
		this.target=other;
		changeRole(RoleType.PUSH);
	}
	public void bePushed(Player other){
		this.target=other;
		changeRole(RoleType.BE_PUSHED);
	}
	public void attack(Player other){
		this.target=other;
		changeRole(RoleType.ATTACK);
	}
	public void resistOther(Player other){
		this.target=other;
		changeRole(RoleType.RESIST_EXTRA);
	}
}
