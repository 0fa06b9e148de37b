/*
 * Moves a Spine-animated character between positions in a hop and plays a tap animation on demand.
 * Move picks a target and a jump duration, then starMove sets up the arc state. Each frame, Update
 * lerps x and z by elapsed time over jumpDuration and integrates y from an upward start velocity
 * under scaled gravity. Near the end of the hop it swaps in the jump-down clip. On landing,
 * EndJump snaps to the target, and Update then polls CreateBox until its blocks stop moving and
 * clears CreateBox's delay flag. A GAME_PAUSE event suspends only that polling.
 */
using UnityEngine;
using Spine;

public class SharonControl : MonoBehaviour, IListener {
    [SpineAnimation]
    public string wait;
    [SpineAnimation]
    public string tap;
    [SpineAnimation]
    public string jumpup;
    [SpineAnimation]
    public string jumpdown;
    SkeletonAnimation skeletonAnimation;
    public float jumpDuration = 0.5f;
    public float jumpDistance = 1f;
    private float timeBack = 0.6f;
    private bool jumping;
    int height1 = 4;
    float jumpStartVelocityY;
    /// <summary>
    /// Assigned in Start; other scripts reach this character through it.
    /// </summary>
    public static SharonControl staticScripts;
    private bool isPauseGame;
    private bool checkblockmove;

    public float timescale = 1f;
    void Start() {
        staticScripts = this;
        Time.timeScale = timescale;
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        // Starts the idle clip looping on track 0.
        skeletonAnimation.state.SetAnimation(0, wait, true);
        EventManager.Instance.AddListener(EVENT_TYPE.GAME_PAUSE, this);
    }
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Pram = null) {
        switch (Event_Type) {
            case EVENT_TYPE.GAME_PAUSE:
                isPauseGame = (bool)Pram;
                break;
        }
    }
    private bool _isDig;
    private float currentTimeBack;
    void Update() {
        // After Dig, counts up to timeBack (0.6 s) and then returns to the looping idle clip. Dig
        // zeroes the counter, so repeated taps extend the tap pose.
        if (_isDig) {
            currentTimeBack += Time.deltaTime;
            if (currentTimeBack >= timeBack) {
                skeletonAnimation.loop = true;
                skeletonAnimation.AnimationName = wait;
                skeletonAnimation.Reset();
                _isDig = false;
            }
        }

        // Set when a hop lands. This waits until CreateBox reports that no block is moving before
        // it releases the delay flag, and it waits longer while the game is paused.
        if (!isPauseGame && checkblockmove) {
            if (!CreateBox.staticScripts.IsMoveBlock()) {
                checkblockmove = false;
                CreateBox.staticScripts.IsDelay = false;
            }
        }
        if (jumping) {
            // Fraction of the hop elapsed; for example, time 0.15 of a 0.3 duration gives 0.5.
            jumpProgress = time / jumpDuration;
            // Switches to the non-looping jump-down clip once 0.2 s or less remain, which is 0.1 s
            // in for the minimum 0.3 s hop. jumdown stops the clip restarting every frame.
            if (jumpDuration - time <= 0.2 && !jumdown) {
                jumdown = true;
                skeletonAnimation.loop = false;
                skeletonAnimation.AnimationName = jumpdown;
                skeletonAnimation.Reset();
            }
            // Clamping makes the lerp end exactly on the target and marks this as the last frame
            // of the hop.
            if (jumpProgress > 1f) {
                jumping = false;
                jumpProgress = 1f;
            }

            Vector3 pos = Vector3.Lerp(startPoint, targetPoint, jumpProgress);
            // Only x and z follow the lerp; y comes from the integrated arc.
            pos.y = height;
            transform.position = pos;

            if (jumpProgress == 1f) {
                EndJump();
                checkblockmove = true;
            }
            // Euler step: height advances with the current velocity, then gravity times height1
            // times 2 pulls the velocity down. With a start velocity of
            // -jumpDuration*gravity.y*height1, the velocity reaches zero at half the duration, so
            // y returns to its start height at the end. With the default gravity of -9.81 and a
            // 0.3 s hop, the start velocity is 11.77 and the apex is about 0.88 above the start.
            height += velocityY * Time.deltaTime;
            velocityY += Time.deltaTime * Physics.gravity.y * height1 * 2;
            time += Time.deltaTime;
        }
    }
    /// <summary>
    /// Restores the idle loop and faces the character by the side passed to Move. It then snaps to
    /// targetPoint, which also applies the target's own height.
    /// </summary>
    private void EndJump() {
        skeletonAnimation.loop = true;
        skeletonAnimation.AnimationName = wait;
        skeletonAnimation.Reset();
        if (_isleft) {
            gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        } else {
            gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
        }
        transform.position = targetPoint;
    }
    void starMove() {
        // Resets every arc variable before jumping is set, so a new Move restarts the hop from the
        // current position.
        jumpStartVelocityY = -jumpDuration * Physics.gravity.y * height1;
        startPoint = transform.position;
        targetPoint = pos;
        time = 0f;
        jumpProgress = 0f;
        velocityY = jumpStartVelocityY;
        height = startPoint.y;
        jumdown = false;
        jumping = true;
    }
    private float time;
    private float jumpProgress;
    private float velocityY;
    private bool jumdown;
    private float height;
    private Vector3 startPoint;
    private Vector3 targetPoint;
    private Vector3 pos;
    private bool _isMove;
    public void Dig() {
        // Zeroing the counter restarts the return-to-idle delay. The tap clip is only selected
        // when not already digging, but Reset always restarts whatever clip is current.
        currentTimeBack = 0;
        if (!_isDig) {
            skeletonAnimation.loop = false;

            skeletonAnimation.AnimationName = tap;
        }
        skeletonAnimation.Reset();
        _isDig = true;

    }
    private bool _isleft;
    private bool _jumDown;
    public void Move(Vector3 newpos, bool isleft, int y) {
        if (skeletonAnimation != null) {
            _isDig = false;
            _jumDown = false;
            // The character stands 0.8 units below the supplied point; SetPos uses the same
            // offset.
            pos = newpos - new Vector3(0, 0.8f, 0);
            skeletonAnimation.loop = false;
            _isleft = isleft;
            // While in the air the character faces the direction of travel by comparing x; EndJump
            // later reorients it by isleft.
            if (transform.position.x > newpos.x) {
                gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            } else {
                gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
            }
            skeletonAnimation.AnimationName = jumpup;
            skeletonAnimation.Reset();
            // Higher rows make longer hops: y below 2 gives 0.3 s, otherwise 0.3 + (y-1)*0.1, so y
            // = 4 gives 0.6 s.
            if (y < 2) {
                jumpDuration = 0.3f;
            } else {
                jumpDuration = 0.3f + (y - 1) * 0.1f;

            }

            starMove();
            Time.timeScale = timescale;
        }
    }
    public void SetPos(Vector3 pos, bool isleft) {
        transform.position = pos - new Vector3(0, 0.8f, 0);
        if (isleft) {
            gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
        } else {
            gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
        }
        // Teleports without a hop, so CreateBox's delay is released at once instead of after block
        // movement.
        CreateBox.staticScripts.IsDelay = false;
    }
}
