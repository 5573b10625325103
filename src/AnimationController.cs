/*
 * Drives one footballer's Animator (outfield player, goalkeeper or referee) from integer state
 * codes. It also shows and hides the effects, hand sizes and knock-down colliders that belong to
 * the current player's powerup. Awake indexes head models by player id, and Start caches the
 * Globals, ball, Animator, audio controller and FX children. Start calls disablePowerup for
 * non-referees, and that reads player, so setPlayer has to have run by then. Game code then calls
 * setState, setStateKeeper or setStateReferee, while checkPlayer turns the Player's powerup flag
 * into activatePowerup or disablePowerup calls. Update spawns PlayerFallCollider objects and
 * OnTriggerEnter reacts to them, reporting knockouts through the native setPlayerKO.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class AnimationController : MonoBehaviour {

    /// <summary>
    /// Outfield animation codes passed to setState and stored in actualAnimation; CLUMP stands
    /// apart from the 0 to 26 run at 101.
    /// </summary>
    public const int STOPPED = 0;
    public const int RUNNING = 1;
    public const int JUMPING = 2;
    public const int SHOOTING = 3;
    public const int TACKLE = 4;
    public const int CELEBRATION = 5;
    public const int ONFLOOR = 6;
    public const int BAND = 7;
    public const int WAIT_BAND = 8;
    public const int STOPPED_WITH_BALL = 9;
    public const int RUNNING_WITH_BALL = 10;
    public const int PUSH = 11;
    public const int FLOOR = 12;
    public const int SORROW = 13;
    public const int IDLEWALL = 14;
    public const int SHOOT_BAND = 15;
    public const int ENCOUNTER = 16;
    public const int STEAL = 17;
    public const int TIRED = 18;
    public const int WALK = 19;
    public const int MIDWALK = 20;
    public const int TURN = 21;
    public const int INJURED = 22;
    public const int INJURED_FLOOR = 23;
    public const int INJURED_BAND = 24;
    public const int CHARGING_POWER = 25;
    public const int SPRINT = 26;
    public const int CLUMP = 101;

    /// <summary>
    /// Keeper codes for setStateKeeper; they reuse the same numbers as the outfield codes, so
    /// actualAnimation holds a keeper code for a keeper and an outfield code for anyone else.
    /// </summary>
    public const int KEEPER_STOPPED = 0;
    public const int KEEPER_STOPPED_WITH_BALL = 1;
    public const int KEEPER_RUNNING = 2;
    public const int KEEPER_RUNNING_WITH_BALL = 3;
    public const int KEEPER_JUMPING = 4;
    public const int KEEPER_JUMPING_RIGHT = 5;
    public const int KEEPER_JUMPING_LEFT = 6;
    public const int KEEPER_SHOOTING = 7;
    public const int KEEPER_TACKLE = 8;
    public const int KEEPER_ONFLOOR = 9;
    public const int KEEPER_LATERAL_MOVEMENT = 10;
    public const int KEEPER_CELEBRATION = 11;
    public const int KEEPER_SORROW = 12;

    /// <summary>
    /// Further keeper codes, continuing the keeper numbering after KEEPER_SORROW.
    /// </summary>
    public const int SHORT_JUMP_RIGHT = 13;
    public const int SHORT_JUMP_LEFT = 14;

    public const int TAKE_BALL_FROM_FLOOR = 15;

    private int lastAction = -1;
    private int lastKeeperAction = -1;

    /// <summary>
    /// Referee codes used only by Start and setStateReferee.
    /// </summary>
    private const int REFEREE_STOPPED = 0;
    private const int REFEREE_RUNNING = 1;
    private const int REFEREE_RED_CARD = 2;
    private const int REFEREE_YELLOW_CARD = 3;
    private const int REFEREE_OFFSIDE = 4;
    private const int REFEREE_FAULT = 5;

    /// <summary>
    /// Head model objects keyed by player id, filled in Awake; it stays null for objects whose name
    /// contains Alien or Visitor.
    /// </summary>
    private Dictionary<int, GameObject> dHeads;

    /// <summary>
    /// Both arrays are filled only for a local keeper in Start; index 0 is the left hand and index
    /// 1 the right.
    /// </summary>
    private Transform[] hands;
    private BoxCollider[] handsColliders;

    private Globals globals;

    /// <summary>
    /// Last code accepted by setState, setStateKeeper or setStateReferee; many cases compare the
    /// incoming id against it so that sounds and one-shot actions fire only on a change.
    /// </summary>
    public int actualAnimation;

    Vector3 pos;
    /// <summary>
    /// Holds the value actualAnimation had before the latest setState call; setStateKeeper does not
    /// update it.
    /// </summary>
    private int previousAnimation;

    //Ball reference and a transform that we use as
    // a spin point
    public Transform ballRoot;

    public GameObject ball;

    private AudioController audioController;

    private Animator animator;

    /// <summary>
    /// Hand scales captured in Start so disablePowerup can undo the enlarged hands of
    /// POWERUP_PETER_CECH.
    /// </summary>
    private Vector3 originalHandScaleL;
    private Vector3 originalHandScaleR;

    /// <summary>
    /// Set from outside; when true, Start uses referee codes and skips the FX lookups and
    /// disablePowerup.
    /// </summary>
    public bool isReferee;
    private bool isKeeper;
    private bool isKeeperLocal;

    /// <summary>
    /// While true, setState ignores every request; setTriggerOnce sets it, and within this class
    /// only Start and checkPlayer clear it.
    /// </summary>
    public bool isSpecialAnim;

    public bool isSpecialShot;

    public Transform head;

    public int player_id;

    public int player_num;

    public int team_id;

    private ParticleSystem fuego;
    private bool cagaGel = false;

    public Material material_normal;
    public Material material_actimel;

    private Transform mesh;

    private Transform explode;

    /// <summary>
    /// 0 means no powerup effects are shown; otherwise it holds the player id stored by
    /// activatePowerup, which doubles as the powerup kind.
    /// </summary>
    private int powerup_active = 0;

    public Transform [] fx_hands;

    private Transform fx_aura;
    private Transform fx_gotze;
    private Transform fx_aura_rooney;
    private Transform fx_black_hole;
    private Transform fx_explosion;
    private Transform fx_gravity_ball;
    private Transform fx_ice_wall;
    private Transform fx_laser;
    private Transform fx_pyramid;
    private Transform fx_space;
    private Transform fx_supersonic_vel;
    private Transform fx_teleport;

    private BallFX ball_fx;

    private Player player;

    public GameObject player_bomb_collider;

    /// <summary>
    /// True after setStateKeeper fires a save or pickball trigger, false after the other keeper
    /// triggers.
    /// </summary>
    private bool is_jumping = false;

    /// <summary>
    /// When set, checkPlayer may activate a powerup that is flagged on the Player.
    /// </summary>
    private bool activatePowerNow = false;

    private bool lastControl;

    private bool privatePauseState;

    /// <summary>
    /// Countdowns in seconds for the repeating collider drop in Update: time to the next drop and
    /// time left before the drop stops.
    /// </summary>
    private float nextCagaGel = 0.0f;
    private float cagaGelTimeout = 0.0f;

    /// <summary>
    /// Size of the left hand collider captured in Start; both colliders are scaled from it and
    /// restored to it.
    /// </summary>
    Vector3 originalHandColliderHands;

    /// <summary>
    /// Particle systems under the ice wall effect, looked up on first use and reused afterwards.
    /// </summary>
    private ParticleSystem[] ice_particles = null;

    #region DLL stuff
    /// <summary>
    /// Native entry point in the StrikerLogic library, given this team id and shirt number when the
    /// player is knocked down.
    /// </summary>
    [DllImport("StrikerLogic")]
    static extern void setPlayerKO(int idTeam, int idPlayer);
    #endregion

    /// <summary>
    /// Objects whose name contains Alien or Visitor skip the lookup and leave dHeads null, which
    /// setPlayer checks. Every other object needs a models child. Each of its children whose name
    /// is in the fixed list is stored under a fixed player id, and any child not in the list is
    /// ignored.
    /// </summary>
    void Awake() {
        if (this.gameObject.name.Contains("Alien") ||
            this.gameObject.name.Contains("Visitor"))
            return;

        dHeads = new Dictionary<int, GameObject>();

        Transform models = transform.FindChild("models");
        for(int i=0; i<models.childCount; i++){
            Transform modelChild = models.GetChild(i);

            // The keys cover the ids 2 to 19 once each; setPlayer looks the current player's id up
            // here, so a new head model needs both a child under models and a branch here.
            if(modelChild.name == "messi") {
                dHeads[2] = modelChild.gameObject;
            }
            else if(modelChild.name == "cris") {
                dHeads[3] = modelChild.gameObject;
            }
            else if(modelChild.name == "wulei") {
                dHeads[4] = modelChild.gameObject;
            }
            else if(modelChild.name == "gotze") {
                dHeads[5] = modelChild.gameObject;
            }
            else if(modelChild.name == "moses") {
                dHeads[6] = modelChild.gameObject;
            }
            else if(modelChild.name == "oscar") {
                dHeads[7] = modelChild.gameObject;
            }
            else if(modelChild.name == "casillas") {
                dHeads[19] = modelChild.gameObject;
            }
            else if(modelChild.name == "elsa") {
                dHeads[9] = modelChild.gameObject;
            }
            else if(modelChild.name == "falcao") {
                dHeads[10] = modelChild.gameObject;
            }
            else if(modelChild.name == "chungyong") {
                dHeads[17] = modelChild.gameObject;
            }
            else if(modelChild.name == "donovan") {
                dHeads[12] = modelChild.gameObject;
            }
            else if(modelChild.name == "rooney") {
                dHeads[13] = modelChild.gameObject;
            }
            else if(modelChild.name == "kerzkakov") {
                dHeads[16] = modelChild.gameObject;
            }
            else if(modelChild.name == "lahm") {
                dHeads[15] = modelChild.gameObject;
            }
            else if(modelChild.name == "kompany") {
                dHeads[14] = modelChild.gameObject;
            }
            else if(modelChild.name == "silva") {
                dHeads[11] = modelChild.gameObject;
            }
            else if(modelChild.name == "ivanovic") {
                dHeads[18] = modelChild.gameObject;
            }
            else if(modelChild.name == "cech") {
                dHeads[8] = modelChild.gameObject;
            }
        }
    }

	void Start () {
        // These lookups use fixed scene object names; the ball's BallFX and the AudioController
        // are used later for kick effects and sounds.
        globals = GameObject.Find("Globals").GetComponent<Globals>();
        isSpecialAnim = false;
        ball = GameObject.Find("CompleteBall");
        ball_fx = ball.GetComponent<BallFX>();
        animator = this.gameObject.GetComponent<Animator>();
        // Goalkeepers are recognised only by the gk name prefix; a keeper named with gkVisitor is
        // still a keeper but not local, so it gets no hand references below.
        if (this.name.StartsWith("gk")) {
            isKeeper = true;
            if (!this.name.StartsWith("gkVisitor"))
                isKeeperLocal = true;
        }

        if(isKeeper && isKeeperLocal){
            hands = new Transform[2];
            // The hand colliders sit on the parent of each Hand transform, the forearm bone in the
            // path, so collider size and hand scale are changed on different objects.
            hands[0] = transform.FindChild("C_Player_Root_Fx/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Hand");
            hands[1] = transform.FindChild("C_Player_Root_Fx/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Hand");

            handsColliders = new BoxCollider[2];
            handsColliders[0] = hands[0].parent.gameObject.collider as BoxCollider;
            handsColliders[1] = hands[1].parent.gameObject.collider as BoxCollider;

            // Only the left collider's size is saved; disablePowerup restores both colliders to
            // it.
            originalHandColliderHands = handsColliders[0].size;

            originalHandScaleL = hands[0].localScale;
            originalHandScaleR = hands[1].localScale;
        }

        // The isAlien Animator bool is read back by setState and setStateKeeper to choose
        // celebration and sorrow variants.
        if (this.gameObject.name.Contains("Alien") ||
            this.gameObject.name.Contains("Visitor"))
            animator.SetBool("isAlien", true);
        else
            animator.SetBool("isAlien", false);

        audioController = GameObject.Find("AudioController").GetComponent<AudioController>();

        // A referee returns here, so its FX fields stay null and disablePowerup is not called.
        if(isReferee){
            actualAnimation = REFEREE_RUNNING;
            previousAnimation = REFEREE_RUNNING;
            pos = transform.position;
            return;
        }

        actualAnimation = RUNNING;
        previousAnimation = RUNNING;
        pos = transform.position;

        // FindChild returns null for a missing child; disablePowerup checks each of these before
        // use.
        fx_aura = transform.FindChild("FX/FX_aura");
        fx_aura_rooney = transform.FindChild("FX/FX_aura_rooney");
        fx_ice_wall = transform.FindChild("FX/FX_ice_wall");
        fx_space = transform.FindChild("FX/FX_space");
        fx_pyramid = transform.FindChild("FX/FX_pyramid");
        fx_black_hole = transform.FindChild("FX/FX_black_hole");
        fx_explosion = transform.FindChild("FX/FX_explosion");
        fx_supersonic_vel = transform.FindChild("FX/FX_supersonic_vel");
        fx_gotze = transform.FindChild("FX/FX_aura_gotze");
        fx_gravity_ball = transform.FindChild("FX/FX_gravity_ball");
        fx_laser = transform.FindChild("FX/FX_laser");
        fx_teleport = transform.FindChild("FX/FX_teleport");

        // Starts with every powerup effect hidden and the player's stats reset.
        disablePowerup();
	}

    /// <summary>
    /// Scales the whole object by the player's height: a height of 180 gives a uniform scale of 50
    /// and 162 gives 45. It then hides every head model and shows the one keyed by p.id. An id
    /// missing from dHeads throws KeyNotFoundException after all heads have already been hidden.
    /// </summary>
    public void setPlayer(Player p) {
        this.player = p;
        this.transform.localScale = new Vector3( ( 50 * p.height) / 180f, (50 * p.height) / 180f, ( 50 * p.height) / 180f);
        
        if (!this.gameObject.name.Contains("Alien") &&
            !this.gameObject.name.Contains("Visitor")) {
            if (dHeads != null) {
                foreach (int key in dHeads.Keys) {
                    dHeads[key].SetActive(false);
                }
                dHeads[p.id].SetActive(true);
            }
        }
    }

    public Player GetPlayer() {
        return this.player;
    }

    /// <summary>
    /// Records the referee code unless it is already current; no case touches the Animator, so the
    /// call only updates actualAnimation.
    /// </summary>
    public void setStateReferee(int id){

        if (actualAnimation == id)
            return;

        switch(id){
            case REFEREE_STOPPED:
                break;
            case REFEREE_RUNNING:
                break;
            case REFEREE_RED_CARD:
            case REFEREE_YELLOW_CARD:
                break;
            case REFEREE_OFFSIDE:
                break;
            case REFEREE_FAULT:
                break;
        }

        actualAnimation = id;
    }

    public bool isJumping() {
        return is_jumping;
    }

    /// <summary>
    /// Each case fires its trigger only if layer 0 is not already in the matching state. A caller
    /// can therefore send the same id every frame without restarting the clip. actualAnimation is
    /// recorded at the end in every case, including ids that match no case.
    /// </summary>
    public void setStateKeeper(int id) {

        if (animator == null)
            return;

        switch (id) {
            case KEEPER_STOPPED:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("idle")) {
                    animator.SetTrigger("idle");
                    is_jumping = false;
                }
                break;
            case KEEPER_STOPPED_WITH_BALL:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("idleball")) {
                    animator.SetTrigger("idleball");
                    is_jumping = false;
                }
                break;
            case KEEPER_JUMPING:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("saveup")) {
                    animator.SetTrigger("saveup");
                    is_jumping = true;
                }
                break;
            case KEEPER_JUMPING_RIGHT:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("saveright")) {
                    animator.SetTrigger("saveright");
                    is_jumping = true;
                }
                break;
            case KEEPER_JUMPING_LEFT:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("saveleft")) {
                    animator.SetTrigger("saveleft");
                    is_jumping = true;
                }
                break;
            case KEEPER_RUNNING:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("run")) {
                    animator.SetTrigger("run");
                    is_jumping = false;
                }
                break;
            case KEEPER_RUNNING_WITH_BALL:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("runball")) {
                    animator.SetTrigger("runball");
                    is_jumping = false;
                }
                break;
            // The kick sound and ball hit effect depend on actualAnimation, so they play only when
            // the id changes into KEEPER_SHOOTING. Whether the shoot trigger fires depends only on
            // the Animator state.
            case KEEPER_SHOOTING:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("shoot") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("shootball")) {

                    if (id != actualAnimation) {
                        audioController.playAnimation(AudioController.KICK, team_id);
                        ball_fx.enableFXHit();
                    }

                    animator.SetTrigger("shoot");
                    is_jumping = false;
                }
                break;
            case KEEPER_TACKLE:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("tackle")) {
                    animator.SetTrigger("tackle");
                    is_jumping = false;
                }
                break;
            case KEEPER_ONFLOOR:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("fall") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("fall2")) {

                    // Random.Range with integer bounds excludes the upper one, so this returns 0
                    // or 1, choosing fall or fall2 with equal chance.
                    if (Random.Range(0, 2) == 0)
                        animator.SetTrigger("fall");
                    else
                        animator.SetTrigger("fall2");

                    is_jumping = false;
                }
                break;
            case KEEPER_CELEBRATION:
                // Returning early while already celebrating keeps a new random variant from being
                // picked on every call.
                if (actualAnimation == KEEPER_CELEBRATION)
                    break;
                
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("celebration1") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("celebrationAlien") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("celebrationAlien2")) {

                    if (animator.GetBool("isAlien")) {
                        if(Random.Range(0, 2) == 0)
                            animator.SetTrigger("celebration1");
                        else
                            animator.SetTrigger("celebration2");
                    }
                    else {
                        // Range 0 to 5 yields 0 to 4, so a non-alien keeper plays idle on one call
                        // in five and celebration1 otherwise.
                        if (Random.Range(0, 5) == 0)
                            animator.SetTrigger("idle");
                        else
                            animator.SetTrigger("celebration1");
                    }
                    is_jumping = false;
                }
                break;
            case KEEPER_SORROW:
                if (actualAnimation == KEEPER_SORROW)
                    break;

                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("deception") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("deception2") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("deception3") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("deceptionAlien") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("deceptionAlien2")) {

                    // Aliens pick one of two deception triggers; others pick one of three, each
                    // with about a one in three chance.
                    if (animator.GetBool("isAlien")) {
                        if (Random.Range(0, 2) == 0)
                            animator.SetTrigger("deception");
                        else
                            animator.SetTrigger("deception2");
                    }
                    else {
                        int rand = Random.Range(0, 3);
                        if (rand == 0)
                            animator.SetTrigger("deception");
                        else if (rand == 1)
                            animator.SetTrigger("deception2");
                        else
                            animator.SetTrigger("deception3");
                    }
                    is_jumping = false;
                }
                break;
            case SHORT_JUMP_RIGHT:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("saverightdown")) {
                    animator.SetTrigger("saverightdown");
                    is_jumping = true;
                }
                break;
            case SHORT_JUMP_LEFT:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("saveleftdown")) {
                    animator.SetTrigger("saveleftdown");
                    is_jumping = true;
                }
                break;
            case TAKE_BALL_FROM_FLOOR:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("pickball")) {
                    animator.SetTrigger("pickball");
                    // pickball counts as jumping for isJumping, the same as the save triggers.
                    is_jumping = true;
                }
                break;
        }

        actualAnimation = id;
    }

    /// <summary>
    /// For a collider tagged player_fall that carries a PlayerFallCollider, the knockout is
    /// reported only if that collider is active and belongs to the other team. A tagged collider
    /// without the component knocks down only players of team 1.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.tag == "player_fall") {
            PlayerFallCollider power_boot = other.GetComponent<PlayerFallCollider>();

            if (power_boot != null) {
                if (power_boot.active && power_boot.current_team != this.team_id) {
                    setPlayerKO(this.team_id, this.player_num);
                }
            }
            else if (this.team_id == 1) {
                setPlayerKO(this.team_id, this.player_num);
            }
        }
    }

    void Update() {

        // While the KOMPANY effect runs (cagaGel set in activatePowerup), a knock-down collider is
        // dropped at the player's position at fixed intervals. Both countdowns stop while the game
        // is paused.
        if (!GlobalData.pauseState && cagaGel) {

            if (nextCagaGel <= 0.0f) {
                GameObject power_boot_game_object = (GameObject)GameObject.Instantiate(player_bomb_collider, this.transform.position, Quaternion.identity);
                PlayerFallCollider power_boot = power_boot_game_object.GetComponent<PlayerFallCollider>();

                power_boot.active = true;
                power_boot.radius_init = 15.0f;
                power_boot.radius_inc_speed = 0.0f;
                power_boot.timeout = 3.0f;
                power_boot.current_team = team_id;

                // The interval shrinks as speed grows: speed 10 gives one drop every 3 seconds and
                // speed 15 one every 2.
                nextCagaGel = 30.0f / this.player.speed;
            }
            else {
                nextCagaGel -= Time.deltaTime;
            }

            // The drops end when this countdown, set from the powerup spend rate in
            // activatePowerup, reaches zero.
            cagaGelTimeout -= Time.deltaTime;
            if (cagaGelTimeout <= 0.0f) {
                cagaGel = false;
            }
        }

        // privatePauseState copies GlobalData.pauseState, changing only when the global value
        // changes.
        if (GlobalData.pauseState && !privatePauseState){
            privatePauseState = true;
        }
        else if (privatePauseState && !GlobalData.pauseState) {
            privatePauseState = false;
        }
    }
    
    /// <summary>
    /// Compares the Player's powerup flag with the local powerup_active id and calls
    /// activatePowerup or disablePowerup when they disagree. It returns the active powerup id, or
    /// -1 when none is active.
    /// </summary>
    public int checkPlayer(bool control) {

        // When the Player's powerup has ended, the block on setState set by setTriggerOnce is
        // lifted only for the POWERUP_THIAGO_SILVA player.
        if (!player.powerup_active) {
            if (player.id == Player.POWERUP_THIAGO_SILVA) {
                isSpecialAnim = false;
            }
        }

        // Activation needs the Player's flag set and nothing shown yet. POWERUP_PETER_CECH and
        // POWERUP_GRAVITATIONAL_HOLE start as soon as the flag is set; every other powerup also
        // waits for activatePowerNow.
        if (powerup_active == 0 && player.powerup_active && (activatePowerNow || player.id == Player.POWERUP_PETER_CECH || player.id == Player.POWERUP_GRAVITATIONAL_HOLE)) {
            activatePowerup(false);
        }
        else if (powerup_active != 0 && !player.powerup_active) {
            disablePowerup();
        }

        // Both sides must agree; on the frame activation or deactivation happens, this already
        // reflects the new local state.
        if (player.powerup_active && powerup_active != 0) {
            return powerup_active;
        }
        else {
            return -1;
        }
    }

    public int GetPowerUpActive() {
        return powerup_active;
    }

    /// <summary>
    /// Stores the player id as the powerup kind and shows the matching effect. Some kinds also
    /// resize the hand colliders or spawn PlayerFallCollider objects. With isReplay true, spawned
    /// colliders are made inactive, so OnTriggerEnter reports no knockout from them, and the
    /// KOMPANY collider drops are skipped entirely.
    /// </summary>
    public void activatePowerup(bool isReplay) {

        powerup_active = player.id;

        // Stats are set from player_num before the effects are applied, the same call
        // disablePowerup makes when they are removed.
        player.setStatsPlayer(player_num);

        switch (powerup_active) {
            case Player.POWERUP_NEUTRONIAL_BALL_CONTROL:
                fx_aura.gameObject.SetActive(true);
                break;
            case Player.POWERUP_AUTOMATIC_DRIBBLING:
            case Player.POWERUP_BLENDING_SHOT:
            case Player.POWERUP_DOUBLE_HELIX:
                fx_gotze.gameObject.SetActive(true);
                break;
            case Player.POWERUP_SPATIAL_PLAYING:
                fx_space.gameObject.SetActive(true);
                break;
            // This case and POWERUP_PETER_CECH index handsColliders, which Start fills only for a
            // local keeper.
            case Player.POWERUP_GRAVITATIONAL_HOLE:
                fx_black_hole.gameObject.SetActive(true);

                Vector3 vHandColliderHands = originalHandColliderHands;
                // Y and Z grow eightfold and X threefold: an original size of 0.1, 0.2, 0.3
                // becomes 0.3, 1.6, 2.4.
                vHandColliderHands = vHandColliderHands * 8;
                vHandColliderHands.x = originalHandColliderHands.x * 3;

                handsColliders[0].size = vHandColliderHands;
                handsColliders[1].size = handsColliders[0].size;
                break;
            case Player.POWERUP_GRALACTIC_PYRAMID:
                fx_pyramid.gameObject.SetActive(true);
                break;
            case Player.POWERUP_PHOTON_LASER:
                fx_laser.gameObject.SetActive(true);
                break;
            case Player.POWERUP_SUPERNOVA_BREAK:
                fx_aura_rooney.gameObject.SetActive(true);

                // This collider has radius 60 and does not grow. It follows the player's
                // transform, and its timeout matches the time the powerup needs to spend 100 at
                // powerup_spend_speed_per_second.
                GameObject power_game_object = (GameObject)GameObject.Instantiate(player_bomb_collider, this.transform.position, Quaternion.identity);
                PlayerFallCollider power = power_game_object.GetComponent<PlayerFallCollider>();

                if (isReplay)
                    power.active = false;

                power.radius_init = 60.0f;
                power.radius_inc_speed = 0.0f;
                power.timeout = 100.0f / player.powerup_spend_speed_per_second;

                power.follow = this.transform;
                power.current_team = team_id;

                break;
            case Player.POWERUP_HEAT_SEEKING:
                fx_aura.gameObject.SetActive(true);
                break;
            case Player.POWERUP_ROCKET_ACCELERATION:
            case Player.POWERUP_SPEED_SPRINT:
                fx_teleport.gameObject.SetActive(true);
                break;
            case Player.POWERUP_WARP_SPEED:
            case Player.POWERUP_PHILLIP_LAHM:
                fx_supersonic_vel.gameObject.SetActive(true);
                break;
            case Player.POWERUP_KOMPANY:
                fx_ice_wall.gameObject.SetActive(true);

                // The particle systems are cleared and replayed, because disablePowerup only stops
                // them.
                if (ice_particles == null)
                    ice_particles = fx_ice_wall.gameObject.GetComponentsInChildren<ParticleSystem>();

                foreach(ParticleSystem particle in ice_particles) {
                    particle.Clear();
                    particle.Play();
                }

                if (!isReplay) {

                    // One collider is dropped right away; Update then repeats the drop every 30 /
                    // speed seconds until cagaGelTimeout runs out.
                    GameObject player_bomb_game_object = (GameObject)GameObject.Instantiate(player_bomb_collider, this.transform.position, Quaternion.identity);
                    PlayerFallCollider player_bomb = player_bomb_game_object.GetComponent<PlayerFallCollider>();

                    player_bomb.active = true;
                    player_bomb.radius_init = 15.0f;
                    player_bomb.radius_inc_speed = 0.0f;
                    player_bomb.timeout = 3.0f;
                    player_bomb.current_team = team_id;

                    // With powerup_spend_speed_per_second 20 and speed 10, drops continue for 5
                    // seconds, one every 3 seconds.
                    cagaGelTimeout = 100.0f / this.player.powerup_spend_speed_per_second;
                    nextCagaGel = 30.0f / this.player.speed;
                    cagaGel = true;
                }

                break;
            case Player.POWERUP_THIAGO_SILVA:

                // Starts with a 0.1 radius, grows at radius_inc_speed 400 and has a 1-second
                // timeout, alongside the explosion effect.
                GameObject power_game_object2 = (GameObject)GameObject.Instantiate(player_bomb_collider, this.transform.position, Quaternion.identity);
                PlayerFallCollider power2 = power_game_object2.GetComponent<PlayerFallCollider>();

                if (isReplay)
                    power2.active = false;

                power2.radius_init = 0.1f;
                power2.radius_inc_speed = 400.0f;
                power2.timeout = 1.0f;
                power2.current_team = team_id;

                fx_explosion.gameObject.SetActive(true);
                break;
            case Player.POWERUP_IVANOVIC:
                fx_gravity_ball.gameObject.SetActive(true);
                break;
            case Player.POWERUP_PETER_CECH:

                Vector3 vHandColliderHands2 = originalHandColliderHands;
                vHandColliderHands2 = vHandColliderHands2 * 8;
                vHandColliderHands2.x = originalHandColliderHands.x * 3;
                handsColliders[0].size = vHandColliderHands2;
                handsColliders[1].size = handsColliders[0].size;

                // The hands get fixed scales rather than scales relative to the captured
                // originals; disablePowerup restores the originals.
                hands[0].localScale = new Vector3(0.04f, 0.06f, 0.06f);
                hands[1].localScale = new Vector3(0.04f, 0.06f, 0.06f);

                // fx_hands is set from outside; element 0 must be the left hand effect and element
                // 1 the right.
                if (fx_hands != null) {
                    // Left hand
                    fx_hands[0].gameObject.SetActive(true);

                    // Right hand
                    fx_hands[1].gameObject.SetActive(true);
                }

                break;
        }
    }
    
    /// <summary>
    /// Resets stats, clears powerup_active and hides every effect found in Start. For a local
    /// keeper it also restores hand scales and collider sizes. Each FX field is null-checked,
    /// because FindChild may have found nothing.
    /// </summary>
    public void disablePowerup() {

        player.setStatsPlayer(player_num);
        powerup_active = 0;
        
        if (fx_aura != null)
            fx_aura.gameObject.SetActive(false);

        // The ice wall object is left active and only its particle systems are stopped;
        // activatePowerup later clears and replays the same cached systems.
        if (fx_ice_wall != null) {

            fx_ice_wall.gameObject.SetActive(true);

            if (ice_particles == null)
                ice_particles = fx_ice_wall.gameObject.GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem particle in ice_particles) {
                particle.Stop();
            }
        }

        if (fx_space != null)
            fx_space.gameObject.SetActive(false);
        if (fx_pyramid != null)
            fx_pyramid.gameObject.SetActive(false);
        if (fx_black_hole != null)
            fx_black_hole.gameObject.SetActive(false);
        if (fx_explosion != null)
            fx_explosion.gameObject.SetActive(false);
        if (fx_aura_rooney != null)
            fx_aura_rooney.gameObject.SetActive(false);
        if (fx_supersonic_vel != null)
            fx_supersonic_vel.gameObject.SetActive(false);
        if(fx_gotze != null)
            fx_gotze.gameObject.SetActive(false);
        if (fx_gravity_ball != null)
            fx_gravity_ball.gameObject.SetActive(false);
        if (fx_laser != null)
            fx_laser.gameObject.SetActive(false);
        if (fx_teleport != null)
            fx_teleport.gameObject.SetActive(false);
        // Hand state is restored only where Start captured it, which is for a local keeper.
        if (isKeeper && isKeeperLocal) {

            hands[0].localScale = originalHandScaleL;
            hands[1].localScale = originalHandScaleR;

            handsColliders[0].size = originalHandColliderHands;
            handsColliders[1].size = originalHandColliderHands;

            if (fx_hands != null) {
                // Left hand
                fx_hands[0].gameObject.SetActive(false);

                // Right hand
                fx_hands[1].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// True only after setState received WAIT_BAND, which changes no animation but is still
    /// recorded.
    /// </summary>
    public bool isBandIdle(){
        return actualAnimation == WAIT_BAND;
    }

    public bool isRunning() {
        return actualAnimation == RUNNING;
    }

    /// <summary>
    /// ballRoot is assigned from outside; the ball is spun around this point.
    /// </summary>
    public Vector3 getV3BallRoot(){
        return ballRoot.position;
    }
    
    /// <summary>
    /// Requests are dropped without recording the id while isSpecialAnim is set or the
    /// power-activation clip plays. Otherwise each case starts its clip unless it is already
    /// playing. previousAnimation and actualAnimation are updated at the end, including for cases
    /// that do nothing (WAIT_BAND, BAND, IDLEWALL, SHOOT_BAND, PUSH, TURN).
    /// </summary>
    public void setState(int id){

        if (animator == null)
            return;

        if (isSpecialAnim) {
            return;
        }

        // The activate_power clip started by CHARGING_POWER cannot be interrupted by any setState
        // request until the Animator leaves it.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("activate_power")) {
            return;
        }

        switch(id){
            case WAIT_BAND:
                break;
            case BAND:
                break;
            case STOPPED:
            case STOPPED_WITH_BALL:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("idle") && !animator.GetCurrentAnimatorStateInfo(0).IsName("idleAlien"))
                {
                    // Play switches to idle at once instead of waiting for a trigger transition;
                    // an idleAlien state is also accepted as already idle.
                    animator.Play("idle");
                }
                break;
            case RUNNING:
            case RUNNING_WITH_BALL:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("run")) {
                    animator.SetTrigger("run");
                }
                break;
            case JUMPING:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("jump")) {
                    animator.SetTrigger("jump");
                }
                break;
            case SHOOTING:
                // Any animator speed below 1.0, set through setSpeed, also selects the special
                // shot, as does an active powerup with powerup_first_person_shoot.
                if ((player.powerup_active && player.powerup_first_person_shoot) || (animator.speed < 1.0f)) {
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("specialshot")) {
                        animator.SetTrigger("specialshot");
                    }
                }
                else if (actualAnimation == RUNNING || actualAnimation == RUNNING_WITH_BALL) {
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("runshot") &&
                        !animator.GetCurrentAnimatorStateInfo(0).IsName("specialshot")) {

                        // During a replay the state is played directly so the shot starts on this
                        // frame instead of after a trigger transition.
                        if (globals.replayState)
                            animator.Play("runshot");
                        else
                            animator.SetTrigger("runshot");
                    }
                }
                else {
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("idleshot") && 
                        !animator.GetCurrentAnimatorStateInfo(0).IsName("specialshot")) {

                        if (globals.replayState)
                            animator.Play("idleshot");
                        else
                            animator.SetTrigger("idleshot");
                    }
                }
                
                // Sound and ball hit effect play only on the change into SHOOTING, not on repeated
                // SHOOTING calls.
                if (id != actualAnimation) {
                    audioController.playAnimation(AudioController.KICK, team_id);
                    ball_fx.enableFXHit();
                }
                break;
            case TACKLE:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("tackle")) {
                    animator.SetTrigger("tackle");
                    if(id != actualAnimation)
                        audioController.playAnimation(AudioController.TACKLE, team_id); 
                }
                break;
            case CELEBRATION:
                if (actualAnimation == CELEBRATION)
                    break;

                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("celebration1") && 
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("celebration2") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("celebrationAlien") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("celebrationAlien2")) {

                    // For aliens the first draw picks idle half the time and the second splits the
                    // rest, giving idle 50%, celebration1 25% and celebration2 25%.
                    if (animator.GetBool("isAlien")) {
                        if (Random.Range(0, 2) == 0)
                            animator.SetTrigger("idle");
                        else if (Random.Range(0, 2) == 0)
                            animator.SetTrigger("celebration1");
                        else
                            animator.SetTrigger("celebration2");
                    }
                    else {
                        if (Random.Range(0, 2) == 0)
                            animator.SetTrigger("celebration1");
                        else
                            animator.SetTrigger("celebration2");
                    }
                }
                break;
            case ONFLOOR:
                // Requiring a change of code keeps the fall trigger and sound from repeating while
                // the state stays ONFLOOR.
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("fall1") &&
                    actualAnimation != id) {

                    animator.SetTrigger("fall1");
                    if(id != actualAnimation)
                        audioController.playAnimation(AudioController.FALL, team_id);
                }
                break;
            case SORROW:

                if (actualAnimation == SORROW)
                    break;

                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("deception") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("deception2") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("deception3") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("deceptionAlien") &&
                    !animator.GetCurrentAnimatorStateInfo(0).IsName("deceptionAlien2")) {

                    // Half of the calls play idle. The rest split 25% each for aliens, or about
                    // 16.7% each over three deceptions for others.
                    if (Random.Range(0, 2) == 0) {
                        animator.SetTrigger("idle");
                    }
                    else {
                        if (animator.GetBool("isAlien")) {
                            if (Random.Range(0, 2) == 0)
                                animator.SetTrigger("deception");
                            else
                                animator.SetTrigger("deception2");
                        }
                        else {
                            int rand = Random.Range(0, 3);
                            if (rand == 0)
                                animator.SetTrigger("deception");
                            else if (rand == 1)
                                animator.SetTrigger("deception2");
                            else
                                animator.SetTrigger("deception3");
                        }
                    }
                }
                break;
            case FLOOR:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("fallback") &&
                    actualAnimation != id) {

                    animator.SetTrigger("fallback");
                    if(id != actualAnimation)
                        audioController.playAnimation(AudioController.FALL, team_id);
                }

                break;
            case IDLEWALL:
                break;
            case SHOOT_BAND:
                break;
            case PUSH:
                break;
            case ENCOUNTER:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("encounter"))
                {
                    animator.SetTrigger("encounter");
                }
                break;
            case STEAL:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("steal"))
                {
                    animator.SetTrigger("steal");
                }
                break;
            case TIRED:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("runtired"))
                {
                    animator.SetTrigger("runtired");
                }
                break;
            case INJURED_FLOOR:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("injured"))
                {
                    animator.SetTrigger("injured");
                }
                break;
            case WALK:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("walk"))
                {
                    animator.SetTrigger("walk");
                }
                break;
            case INJURED:
                // The injury is reported once, on the change into INJURED; the walking clip check
                // repeats on every call.
                if(id != actualAnimation) {
                    InfoInjuryWindow.AddInjury(player);
                }
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("walk_injured"))
                {
                    animator.SetTrigger("walk_injured");
                }
                break;
            case MIDWALK:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("runtired"))
                {
                    animator.SetTrigger("runtired");
                }
                break;
            case SPRINT:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("sprint"))
                {
                    animator.SetTrigger("sprint");
                }
                break;
            case TURN:
                break;
            case INJURED_BAND:
                // The early return prevents a second substitution and also leaves
                // previousAnimation and actualAnimation untouched.
                if (actualAnimation == id) {
                    return;
                }

                Player sub_player;
                // Team 0 substitutes from GlobalData.team1 and any other team id from
                // GlobalData.team2. The incoming player is listed, given stats and bound to this
                // controller through setPlayer, which rescales it and swaps the head.
                if (team_id == 0) {
                    sub_player = GlobalData.team1.MakeSubstitution(this.player_num);
                }else
                    sub_player = GlobalData.team2.MakeSubstitution(this.player_num);

                InfoSubsWindow.AddSubstitution(sub_player, player);

                globals.SetSubstitutionStats(sub_player);

                this.setPlayer(sub_player);

                if (team_id == 0) {
                    // The team's powerups are refreshed after the new player is in place.
                    GlobalData.team1.updatePowerUps();
                }
                else {
                    GlobalData.team2.updatePowerUps();
                }

                break;
            case CHARGING_POWER:
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("activate_power")) {
                    animator.SetTrigger("activate_power");
                }
                break;
        }
        
        // previousAnimation is what the SHOOTING case's neighbours see as the earlier code;
        // actualAnimation is what later calls compare against.
        previousAnimation = actualAnimation;
        actualAnimation = id;
    }

    /// <summary>
    /// Runs after the Animator has posed the bones each frame, so the head turn below is added to
    /// the animated pose. Keepers are skipped, and only the listed codes turn the head, while the
    /// game is not paused.
    /// </summary>
    void LateUpdate() {

        if (isKeeper)
            return;

        if(ball != null){
            switch (actualAnimation){
                case STOPPED:
                case RUNNING:
                case SHOOTING:
                case TACKLE:
                case RUNNING_WITH_BALL:
                case IDLEWALL:
                case ENCOUNTER:
                case STEAL:
                case TIRED:
                case WALK:
                case MIDWALK:
                case TURN:
                case STOPPED_WITH_BALL:

                    if (ball.transform.position != head.position && !GlobalData.pauseState) {

                        Quaternion rotationGoal = Quaternion.LookRotation(ball.transform.position - head.position);

                        // Pitch and yaw are taken toward the ball and wrapped to -180 to 180. A
                        // goal pitch of 340 becomes DeltaAngle(0, -340) = 20 and stays 20 after
                        // the -20 to 30 clamp. A body yaw of 90 against a goal yaw of 60 gives 30,
                        // inside the ±50 clamp.
                        float angle = Mathf.DeltaAngle(0, -rotationGoal.eulerAngles.x);
                        float angle2 = Mathf.DeltaAngle(0, transform.eulerAngles.y - rotationGoal.eulerAngles.y);

                        float rx = Mathf.Clamp(angle, -20.0f, 30.0f);
                        float ry = Mathf.Clamp(angle2, -50.0f, 50.0f);

                        // The turn is skipped when either clamped angle is exactly zero; yaw goes
                        // to the local X axis and pitch to the local Z axis of the head bone.
                        if(ry != 0.0f && rx != 0.0f)
                            head.Rotate(ry, 0, rx);
                    }

                    break;

            }
        }

    }

    public float getSpeed() {
        return animator.speed;
    }

    /// <summary>
    /// Animator speed below 1.0 makes setState choose the special shot for SHOOTING.
    /// </summary>
    public void setSpeed( float _speed ) {
        animator.speed = _speed;
    }
    
    /// <summary>
    /// Only sets activatePowerNow; checkPlayer performs the actual activation on its next call.
    /// </summary>
    public void startExplosion() {
        activatePowerNow = true;
    }
    
    public void setActivatePowerNow(bool value) {
        this.activatePowerNow = value;
    }

    /// <summary>
    /// Fires the trigger unless a state with that name is already playing, and then sets
    /// isSpecialAnim, which makes setState ignore requests until it is cleared. It returns true
    /// only when the trigger was fired.
    /// </summary>
    public bool setTriggerOnce(string _trigger) {

        if (!animator.GetCurrentAnimatorStateInfo(0).IsName(_trigger)) {
            isSpecialAnim = true;
            animator.SetTrigger(_trigger);
            return true;
        }

        return false;
    }
    
}
