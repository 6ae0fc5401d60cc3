/*
 * Drives the skier through a race: a three-second start countdown, slope-dependent speed, steering
 * from one of three control modes, falling, camera view, checkpoint and door triggers and crash
 * ragdolls. Start seeds state and enters the paused countdown; Update then runs only majStart
 * until it ends, after which each frame refreshes brake input, trails, slope factor, steering,
 * ground alignment, speed and animation data, audio pitch, and finally moves the
 * CharacterController. FixedUpdate samples the pose every second physics step, and an online run
 * beating the stored best time saves these samples as a ghost. Pause is a toggle, so its calls
 * must pair up.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handle the control on Skier slide at the start of the run
/// </summary>
public class SkierController : MonoBehaviour {
    #region Public property (exposed inside Unity inspector)
    /// <summary>
    /// The turn factor. (Sharpness of the sharp turn)
    /// </summary>
    public float    _turnFactor             = 0;
    /// <summary>
    /// The max speed factor. (Max speed that the Skier can go)
    /// </summary>
    public float    _maxSpeedFactor         = 0;
    /// <summary>
    /// The acceleration. (The spurt of the Skier)
    /// </summary>
    public float    _acceleration          = 0;
    /// <summary>
    /// The camera on Skier.
    /// </summary>
    public Transform _camera                = null;
    /// <summary>
    /// Exactly two entries are read, indices 0 and 1; both are enabled only while the controller is
    /// grounded, so no tracks are drawn in the air.
    /// </summary>
    public TrailRenderer[] _trails          = null;
    #endregion

    #region Private property
    //singleton
    public static SkierController Instance { get; set; }
    /// <summary>
    /// Define the start of the game, true = yes, false = no
    /// </summary>
    public bool OnStart { 
        get { return _onStart; }
    }

    /// <summary>
	/// The Slider script
	/// </summary>
    private SliderController _slider = null;
    /// <summary>
	/// The Arrow script
	/// </summary>
    private ArrowController _arrows = null;
    /// <summary>
	/// The current maximum speed factor.
	/// </summary>
    private float   _currentMaxSpeedFactor  = 0;
    /// <summary>
	/// The current acceleration.
	/// </summary>
    private float   _currentAcceleration    = 0;
    /// <summary>
    /// Determine if the camera is on 3rd person
    /// </summary>
    private bool    _3rdCam                 = false;
    /// <summary>
    /// The "head" of the Skier (the center of the Skier more or less)
    /// </summary>
    public Transform _head                  = null;
    /// <summary>
    /// The snow particle.
    /// </summary>
    public GameObject _snowParticle         = null;
    public GameObject _speedDisplay         = null;
    /// <summary>
    /// For the left or right turn.
    /// </summary>
    private float _direction = 0;
    /// <summary>
    /// The brake animation
    /// </summary>
    private float _currentBrake = 0;
    /// <summary>
    /// The schuss animation like a downwill
    /// </summary>
    private float _currentSchuss = 0;
    /// <summary>
    /// The direction animation
    /// </summary>
    private float _currentDirection = 0;
    /// <summary>
    /// The _current turn animation
    /// </summary>
    private float _currentZRotation = 0;
    /// <summary>
    /// The current speed of the Skier
    /// </summary>
    public float  _currentSpeedFactor  = 0;
    /// <summary>
    /// The ground factor if Skier is going on down or up the hill
    /// </summary>
    private float _groundFactor = 0;
    /// <summary>
    /// The current gyro value (-1 = left turn max, 1 right turn max)
    /// </summary>
    private float _currentGyroValue = 0;
    /// <summary>
    /// The character controller
    /// </summary>
    private CharacterController _charCtrl = null;
    /// <summary>
    /// Defines if the Skier does downwill
    /// </summary>
    private bool _onschuss = false;
    /// <summary>
    /// Defines if the Skier is turning
    /// </summary>
    private bool _isTurning = false;
    /// <summary>
    /// Defines if the Skier brake
    /// </summary>
    private bool _onBrake = false;
    /// <summary>
    /// Flips on every FixedUpdate, so only every second physics step is recorded.
    /// </summary>
    private bool _take    = false;

    /// <summary>
    /// Ghost samples appended together, so the lists stay equal in length: position, Euler rotation
    /// and the (schuss, direction) blend; the first entry is the pose at Start.
    /// </summary>
    private List<Vector3>   _posList    = null;
    private List<Vector3>   _rotList    = null;
    private List<Vector2>   _animDataList = null;
    private Animator        _anim = null;
    private float _elapsedTimeOnStart = 0.0f;
    private bool  _onPause            = false;
    private float _animSpeedBeforePause = 0.0f; 

    //ragdoll
    private bool _aragdoll = false;
    private AudioSource _slideAudio = null;
    private GameObject ragdoll      = null;

    private GameObject  _model3D = null;

    /// <summary>
    /// Maps each control mode to the function that sets _currentGyroValue and _onschuss for the
    /// frame.
    /// </summary>
    private Dictionary<RunTimeData.eControl, System.Action> _majMobileFunc = null;

    #endregion

    #region
    /// <summary>
    /// Vertical velocity passed to the move; it starts at gravity's y, grows in size while airborne
    /// and returns to gravity's y on the ground. setSkierStats resets it.
    /// </summary>
    public float _vecticalSpeedFactor = Physics.gravity.y;
    private float _schussAccelerationFactor = 1.1f;

    private const float _timeBeforeStart = 3.0f;
    /// <summary>
    /// On a straight schuss, speed may climb to 1.2 times the current max.
    /// </summary>
    private const float _schussMaxSpeedFactor = 1.2f;
    /// <summary>
    /// Pitch in degrees that gives a ground factor of exactly 1.
    /// </summary>
    private const float _refAngle = 21.0f;
    #endregion


    #region MonoBehaviour
    private bool _onStart = true;

    void Awake() {
        Instance = this;
    }

    // Use this for initialization
    void Start () {
        RunTimeData.Instance.ReplayOn = false;

        _majMobileFunc = new Dictionary<RunTimeData.eControl,System.Action>();
        _majMobileFunc[RunTimeData.eControl.GYRO] = majGyro;
        _majMobileFunc[RunTimeData.eControl.SLIDER] = majSlider;
        _majMobileFunc[RunTimeData.eControl.ARROWS] = majArrows;
        _model3D = GameObject.FindGameObjectWithTag("ModelCharacter");
        Physics.IgnoreLayerCollision(12, 14);

        _charCtrl = transform.GetComponent<CharacterController>();
        _anim = transform.FindChild("Model").GetComponent<Animator>();

        _posList = new List<Vector3>();
        _rotList = new List<Vector3>();
        _animDataList = new List<Vector2>();

        _posList.Add(transform.position);
        _rotList.Add(transform.localEulerAngles);
        _animDataList.Add(new Vector2(_currentSchuss, _currentDirection));
        // Launched then paused at once, and Instance.Pause enters the paused countdown; majStart
        // makes the matching second calls to both when the countdown ends.
        TimerManager.Instance.LaunchTimer();
        TimerManager.Instance.Pause();

        Instance.Pause();

        // Overrides the inspector values of max speed, acceleration and turn factor with
        // profile-derived ones and applies the saved camera view.
        setSkierStats();
        _slider = gameObject.AddComponent<SliderController>();
        _arrows = gameObject.AddComponent<ArrowController>();
        _speedDisplay.SetActive(false);

        if (GameSettings.Instance.IsSoundsOn())
        {
            AudioController.Play("Start");
        }
    }

    void Update()
    {
        // While paused, only the countdown advances; a pause in mid-run stops all updates here.
        if (_onPause)
        {
            if (_onStart) majStart();
            return;
        }

        // Refreshed first, since majDirectionMobile and majArrows read BrakeManager.OnBrake later
        // this frame.
        BrakeManager.Instance.Update();

        majTrail();

        // Order matters: slope factors feed majData, majDirection sets the brake, schuss and
        // turning flags that majData reads, and the move uses the speed computed this frame.
        majFactor();

        majDirection();

        majCamera();

        majData();

        if (_slideAudio != null) majAudioPitch();

        majPosition();
    }

    public bool IsPaused()
    {
        return _onPause;
    }

    private void majTrail()
    {
        _trails[0].enabled = _charCtrl.isGrounded;
        _trails[1].enabled = _charCtrl.isGrounded;
    }

    void FixedUpdate()
    {
        // Recording keeps going during the countdown, since the time scale stays 1 there; when
        // paused mid-run the scale is 0 and no physics steps run.
        if (_take)
        {
            _posList.Add(transform.position);
            _rotList.Add(transform.eulerAngles);
            _animDataList.Add(new Vector2(_currentSchuss, _currentDirection));
        }
        _take = !_take;
    }

    #endregion
    
    #region private methodes
    private void majStart()
    {
        // Time.deltaTime is scaled, so at a time scale of 0 this countdown would never finish;
        // Pause avoids that while _onStart is true.
        if ((_elapsedTimeOnStart += Time.deltaTime) >= _timeBeforeStart)
        {
            TimerManager.Instance.Pause();
            Instance.Pause();
            _speedDisplay.SetActive(true);
            _onStart = false;
            if (GameSettings.Instance.IsSoundsOn())
            {
                _slideAudio = AudioController.Play("Slide").GetComponent<AudioSource>();
            }
        }
    }

    private void majFactor()
    {
        // Only a grounded pitch between 0 and 90 degrees counts as downhill: pitch 10.5 gives 0.5,
        // mapped below to 0.75; 42 gives 2, mapped to 1.5.
        _groundFactor = ((transform.eulerAngles.x < 90) && _charCtrl.isGrounded) ? transform.eulerAngles.x / _refAngle : 0;
        float currentFactor = 0.0f;
        if (_groundFactor > 1)
        {
            currentFactor = 1 + (_groundFactor - 1) * 0.5f;
        }
        else if (_groundFactor > 0)
        {
            if (_groundFactor < 0.5f)
            {
                currentFactor = _groundFactor * 1.5f;
            }
            else
            {
                currentFactor = _groundFactor + ((1 - _groundFactor) / 2);
            }
        }
        else
        {
            // On flat or uphill ground, or in the air, the previous max speed and acceleration
            // stay in force.
            return;
        }
        _currentMaxSpeedFactor = _maxSpeedFactor * currentFactor;
        _currentAcceleration = _acceleration * currentFactor;
    }

    /// <summary>
    /// Maj the player direction regarding some axis
    /// </summary>
    private void majDirection()
    {
        // Slower skiers turn harder, capped at 3.5; turn factor 22 at speed 11 gives 2, and speed
        // 0 gives infinity, which the cap also turns into 3.5.
        float turnSpeedFactor = _turnFactor / _currentSpeedFactor;

        if (turnSpeedFactor > 3.5f) turnSpeedFactor = 3.5f;

        _isTurning = false;
        _onschuss   = false;
        _onBrake   = false;
        majDirectionMobile(turnSpeedFactor);
        majAnim();
    }

    private void majAnim()
    {
        if (_anim == null) return;

        _anim.SetFloat("Direction", _currentDirection);
        _anim.SetFloat("Schuss",    _currentSchuss);
        _anim.SetFloat("Brake",     _currentBrake);
    }

    /// <summary>
    /// Direction of the player on PC
    /// </summary>
    /// <param name="turnSpeedFactor"></param>
    /// Defined by the current speed divided by a constant 
    private void majDirectionPC(float turnSpeedFactor)
    {
        if (Input.GetKey(KeyCode.S))
        {
            _onBrake = true;
        }
        else if (Input.GetKey(KeyCode.LeftShift))
        {
            _onschuss = true;
        }
        if (Input.GetKey(KeyCode.Q))
        {
            _direction = -1;

            _isTurning = true;
            transform.Rotate(new Vector3(0, _turnFactor * Time.deltaTime * turnSpeedFactor * -1, 0));
        }
        else if (Input.GetKey(KeyCode.D))
        {
            _direction = 1;

            _isTurning = true;
            transform.Rotate(new Vector3(0, _turnFactor * Time.deltaTime * turnSpeedFactor, 0));
        }
        else if (Input.GetKey(KeyCode.C))
        {
            ChangeView();
        }
        else
        {
            _direction = 0;
        }
    }

    private void majDirectionMobile(float turnSpeedFactor)
    {
        // Runs the function registered for the selected control mode, then takes the brake flag
        // from BrakeManager, which majGyro may have just set.
        _majMobileFunc[RunTimeData.Instance.Control]();

        //do on ios
        _onBrake = BrakeManager.Instance.OnBrake;

        // Clamped after the control function ran, so majGyro's brake test sees the unclamped
        // value: 1.8 turns braking on and then steers as 1.
        if (_currentGyroValue > 1.0f)
        {
            _currentGyroValue = 1.0f;
        }
        else if (_currentGyroValue < -1.0f)
        {
            _currentGyroValue = -1.0f;
        }

        if (_currentGyroValue > 0.25f || _currentGyroValue < -0.25f)
        {
            _isTurning = true;
        }
        _direction = _currentGyroValue;
        // Braking doubles the turn rate: a gyro value of 0.5 then turns by _turnFactor ×
        // turnSpeedFactor degrees per second instead of half that.
        if (_onBrake)
        {
            transform.Rotate(new Vector3(0, _turnFactor * 2.0f * Time.deltaTime * turnSpeedFactor * _currentGyroValue, 0));
        }
        else
        {
            transform.Rotate(new Vector3(0, _turnFactor * Time.deltaTime * turnSpeedFactor * _currentGyroValue, 0));
        }
    }

    private void majArrows()
    {
        // Arrows mode: while braking, the direction comes from BrakeManager instead of the arrow
        // buttons, and schuss is on whenever not braking.
        _currentGyroValue = BrakeManager.Instance.OnBrake
            ? BrakeManager.Instance.GetDirection()
            : _arrows.getEmulatedGyro();
        _onschuss = !BrakeManager.Instance.OnBrake;
    }

    /// <summary>
    /// Maj the direction if on IOS
    /// </summary>
    private void majGyro()
    {
        // Tilt is tripled, so a tilt of 0.6 gives 1.8, past the ±1.7 brake threshold; braking thus
        // means tilting beyond about 0.57 either way.
        _currentGyroValue = Input.acceleration.x;
        _currentGyroValue *= 3f;

        BrakeManager.Instance.OnBrake = _currentGyroValue <= -1.7f || _currentGyroValue >= 1.7f;
        _onschuss = !BrakeManager.Instance.OnBrake;
    }

    private void majSlider()
    {
        _currentGyroValue = _slider.getEmulatedGyro();
        _onschuss = _slider.Schuss;
    }

    private void majAudioPitch()
    {
        // Pitch is 1 at speed 28 and moves 0.2 per 28 units either side: speed 56 gives 1.2, 14
        // gives 0.9 and 0 gives 0.8.
        float pitch = (_currentSpeedFactor / 28);
        if (pitch > 1)
        {
            pitch = 1 + (pitch - 1) * 0.2f;
        }
        else
        {
            pitch = 1 - (1f - pitch) * 0.2f;
        }
        _slideAudio.pitch = pitch;
    }

    private void majPosition()
    {
        // Only the yaw is used, so the slope-aligned pitch and roll do not tilt the motion;
        // forward speed and _vecticalSpeedFactor are per-second values.
        Quaternion rot = Quaternion.Euler(0, transform.eulerAngles.y, 0);

        //now using a simulation of gravity
        _charCtrl.Move(rot * new Vector3(0, _vecticalSpeedFactor, _currentSpeedFactor) * Time.deltaTime);
    }

    private void majData()
    {
        if (_charCtrl.isGrounded)
        {
            if (_onBrake)
            {
                // Braking sheds half the speed per second proportionally, e.g. 20 becomes 19.8 in
                // a 0.02 s frame; at 2 or less braking ends for this frame's animation step.
                if (_currentSpeedFactor > 2)
                {
                    _currentSpeedFactor -= (_currentSpeedFactor / 2) * Time.deltaTime;
                }
                else
                {
                    _onBrake = false;
                }
            }
            else if (_groundFactor > 0)
            {
                majDataOnWayDown();
            }
            else
            {
                majDataOnWayUp();
            }
        }
        majDirectionAnimationData();

        majFOV();

        majGravity();
    }

    private void majDataOnWayUp()
    {
        // Uphill facing within 20 degrees of yaw 0, speed falls by _acceleration per second down
        // to 0; otherwise it decays 0.075 per second and a result under 5 becomes 4.
        if (transform.eulerAngles.y > 340 || transform.eulerAngles.y < 20)
        {
            if ((_currentSpeedFactor -= _acceleration * Time.deltaTime) < 0)
            {
                _currentSpeedFactor = 0;
            }
        }
        else if ((_currentSpeedFactor -= 0.075f * Time.deltaTime) < 5)
        {
            _currentSpeedFactor = 4;
        }
    }
    
    private void majDataOnWayDown()
    {
        //on schuss
        if (_onschuss)
        {
            // Turning in schuss: below 5 the skier gains speed, above it loses a twentieth of its
            // speed per second.
            if (_isTurning)
            {
                if (_currentSpeedFactor < 5)
                {
                    _currentSpeedFactor += _currentAcceleration * Time.deltaTime;
                }
                else
                {
                    _currentSpeedFactor -= (_currentSpeedFactor / 20) * Time.deltaTime;
                }
            }
            else if (_currentSpeedFactor < _currentMaxSpeedFactor * _schussMaxSpeedFactor)
            {
                // Straight schuss accelerates by _schussAccelerationFactor up to 1.2 × the current
                // max, e.g. 24 when the max is 20; above that it slowly loses _acceleration × 0.05
                // per second.
                _currentSpeedFactor += _currentAcceleration * _schussAccelerationFactor * Time.deltaTime;
            }
            else
            {
                _currentSpeedFactor -= _acceleration * 0.05f * Time.deltaTime;
            }
        }
        //turning not on schuss
        else if (_isTurning)
        {
            // Turning without schuss sheds a fifth of its speed per second above 5, four times the
            // schuss rate.
            if (_currentSpeedFactor < 5)
            {
                _currentSpeedFactor += _currentAcceleration * Time.deltaTime;
            }
            else
            {
                _currentSpeedFactor -= (_currentSpeedFactor / 5) * Time.deltaTime;
            }
        }
        //_onschuss false
        else if ((_currentSpeedFactor < _currentMaxSpeedFactor))
        {
            // Straight without schuss only climbs to the current max, then decays at half the
            // schuss rate.
            _currentSpeedFactor += _currentAcceleration * Time.deltaTime;
        }
        else
        {
            _currentSpeedFactor -= _acceleration * 0.025f * Time.deltaTime;
        }
        
    }

    private void majDirectionAnimationData()
    {
        // Blend weights move 3 per second, so a swing from 0 to 1 takes about a third of a second;
        // braking leaves the schuss weight as it is.
        if (_onBrake)
        {
            if ((_currentBrake += Time.deltaTime * 3) > 1)
            {
                _currentBrake = 1;
            }
        }
        else if (_onschuss)
        {
            if ((_currentBrake -= Time.deltaTime * 3) < 0)
            {
                _currentBrake = 0;
            }
            if ((_currentSchuss += Time.deltaTime * 3) > 1)
            {
                _currentSchuss = 1;
            }
        }
        else
        {
            if ((_currentBrake -= Time.deltaTime * 3) < 0)
            {
                _currentBrake = 0;
            }
            if ((_currentSchuss -= Time.deltaTime * 3) < 0)
            {
                _currentSchuss = 0;
            }
        }
        // The direction weight chases _direction at 6 per second and is clamped so it never
        // overshoots; 0 to 1 takes about 0.17 s.
        if (_currentDirection < _direction)
        {
            if ((_currentDirection += Time.deltaTime * 6) > _direction)
            {
                _currentDirection = _direction;
            }
        }
        else if ((_currentDirection -= Time.deltaTime * 6) < _direction)
        {
            _currentDirection = _direction;
        }
    }

    /// <summary>
    /// Maj the fov of the camera regarding the speed of the Skier
    /// </summary>
    private void majFOV()
    {
        // Reset to 60 each frame and widened one degree per speed unit above 17, so speed 25 gives
        // 68.
        Camera.main.fieldOfView = 60;
        if (_currentSpeedFactor > 17)
        {
            Camera.main.fieldOfView += _currentSpeedFactor - 17;
        }
    }

    private void majGravity()
    {
        // In the air the downward speed grows by 1.5 times itself per second: with gravity -9.81,
        // a 0.02 s frame makes about -10.10.
        if (!_charCtrl.isGrounded)
        {
            _vecticalSpeedFactor += _vecticalSpeedFactor * Time.deltaTime * 1.5f;
            return;
        }
        else if (_vecticalSpeedFactor < Physics.gravity.y - 0.01f)
        {
            // Grounded after a fall, the speed eases back toward gravity's y at six times gravity
            // per second and stops there: -20 becomes about -18.82 in a 0.02 s frame.
            if ((_vecticalSpeedFactor -= Physics.gravity.y * Time.deltaTime * 6f) > Physics.gravity.y)
            {
                _vecticalSpeedFactor = Physics.gravity.y;
            }
        }
    }

    /// <summary>
    /// Maj the rotation of the Skier regarding the ground
    /// </summary>
    private void majCamera()
    {
        RaycastHit hit;
        int layerMask = 1 << 9;
        
        // A 0.5-radius sphere cast up to 5 units below the skier, against layer 9 only, finds the
        // ground; the rotation then eases toward the hit normal as up while keeping the right
        // axis, at rate 5 per second.
        if (Physics.SphereCast(transform.position, 0.5f, -transform.up, out hit, 5, layerMask))
        {
            transform.rotation = Quaternion.Lerp(transform.rotation,
                Quaternion.LookRotation(Vector3.Cross(transform.right, hit.normal), hit.normal),
                Time.deltaTime * 5.0f);
        }
    }


    private void OnTriggerCheckpoint(Collider other)
    {
        // The respawn point is the checkpoint's parent, raised 1.5 units.
        Vector3 pos = other.gameObject.transform.parent.position;
        pos.y += 1.5f;
        CheckPoint cp = other.gameObject.GetComponent<CheckPoint>();
        RespawnManager.Instance.AddCheckpointStats(cp._number, pos, transform.eulerAngles);
        if (CheckPointManager.Instance.checkThePoint(cp))
        {
            // prev is null when no best score was saved; the ghost is saved only online, on the
            // last timed checkpoint, and when there is no earlier time or its final time is larger
            // than this run's.
            List<float> prev = CheckPointManager.Instance.PreviousSave ? CheckPointManager.Instance.BestScore : null;
            // A crash (the last checkpoint hit out of order) is no run to keep.
            if (RunTimeData.Instance.GameMod == RunTimeData.eGameMod.PLAYONLINE &&
                cp._number == CheckPointManager.Instance.TimingList.Count - 1 &&
                (prev == null || prev[prev.Count - 1] > CheckPointManager.Instance.TimingList[CheckPointManager.Instance.TimingList.Count - 1]))
            {
                ES2.Save(CheckPointManager.Instance.TimingList, "BestTime" + RunTimeData.Instance.CurrentTrackNumber.ToString());
                ES2.Save(_posList, "GhostPos" + RunTimeData.Instance.CurrentTrackNumber.ToString());
                ES2.Save(_rotList, "GhostRot" + RunTimeData.Instance.CurrentTrackNumber.ToString());
                ES2.Save(_animDataList, "GhostAnim" + RunTimeData.Instance.CurrentTrackNumber.ToString());
            }
            TimerManager.Instance.Pause();
            _anim.SetBool("Finish", true);
            // A LastPosition under 4 sets Success to 1, any other -1.
            _anim.SetFloat("Success", ResultArray.LastPosition < 4 ? 1 : -1);
            // SkierFinalController takes over the motion; its Speed setter derives the slowdown
            // from this speed.
            SkierFinalController cont = gameObject.AddComponent<SkierFinalController>();
            cont.SnowParticle = _snowParticle;
            cont.Speed        = _currentSpeedFactor;
            if (!_3rdCam) {
                _3rdCam = true;
                MajView();
            }
            if (GameSettings.Instance.IsSoundsOn())
            {
                AudioController.Stop("Slide");
                AudioController.Play("Cheer");
            }
            // Disabling stops Update and FixedUpdate, ending steering and ghost recording.
            enabled = false;
        }
    }

    private void OnTriggerMissedDoor(Collider other)
    {
        // The door is animated and, outside PRACTICE mode, CheckPointManager.invokeLastCheckpoint
        // is called.
        other.transform.parent.gameObject.GetComponent<AnimateDoor>().TriggerHit();
        missedDoor();
    }

    public void missedDoor()
    {
        if (RunTimeData.Instance.GameMod != RunTimeData.eGameMod.PRACTICE)
        {
            CheckPointManager.Instance.invokeLastCheckpoint();
        }
    }

    /// <summary>
    /// Raises the player trigger enter event.
    /// On trigger the camera on checkpoint
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (RespawnManager.Instance.IsRespawning) return;

        if (other.gameObject.layer == LayerMask.NameToLayer("checkpoint"))
        {
            OnTriggerCheckpoint(other);
        }
        else if (other.gameObject.layer == LayerMask.NameToLayer("door"))
        {
            OnTriggerMissedDoor(other);
        }
    }

    private void setSkierStats()
    {
        _3rdCam = RunTimeData.Instance.ThirdPerson;
        MajView();

        _vecticalSpeedFactor = Physics.gravity.y;
        // Stats map onto play values: MaxSpeed 25 gives 21, Power 25 gives 6, Technical 30 a turn
        // factor of 25, Balance 10 a schuss factor of 1.07, StartSpeed 20 a start speed of 3.
        _maxSpeedFactor         = 20 + ((RunTimeData.Instance.Profil.Stats.MaxSpeed - 5) / 20f);
        _acceleration           = 5 + ((RunTimeData.Instance.Profil.Stats.Power - 5) / 20f);
        _turnFactor             = 22 + ((float)RunTimeData.Instance.Profil.Stats.Technical / 10);
        _schussAccelerationFactor = 1.05f + (0.002f * RunTimeData.Instance.Profil.Stats.Balance);
        _currentSpeedFactor     = 1 + ((float)RunTimeData.Instance.Profil.Stats.StartSpeed / 10);
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (_aragdoll) return;

        // Hitting layer 11 is a crash: a ragdoll replaces the hidden model at its pose and
        // invokeLastCheckpoint is called; _aragdoll blocks a second crash until Restart.
        if (hit.collider.gameObject.layer == 11)
        {
            ragdoll = (GameObject)Instantiate(Resources.Load("ragdoll"));
            ragdoll.transform.position = transform.position;
            ragdoll.transform.rotation = transform.rotation;
            // Thrown down and backward by speed: at speed 10 its world velocity is (0, -10, -20).
            ragdoll.transform.FindChild("Bip001").rigidbody.velocity = new Vector3(0, _currentSpeedFactor * -1, _currentSpeedFactor * -2);
            _aragdoll = true;
            if (GameSettings.Instance.IsSoundsOn())
            {
                AudioController.Stop("Slide");
                AudioController.Play("Falling");
            }
            _model3D.SetActive(false);
            CheckPointManager.Instance.invokeLastCheckpoint();
        }
    }

    void MajView()
    {
        if (_3rdCam)
        {
            // Third person parents the camera behind and above the skier and draws the player
            // layer, showing the model.
            _camera.parent = transform;
            _camera.localPosition = new Vector3(0f, 0.75f, -3.53f);
            _camera.localEulerAngles = new Vector3(0, 0, 0);
            _camera.GetComponent<Camera>().nearClipPlane = 0.3f;
            _camera.GetComponent<Camera>().cullingMask |= (1 << LayerMask.NameToLayer("player"));
            _snowParticle.SetActive(true);
        }
        else
        {
            // First person keeps the current parent, pitches the camera 9.3 degrees and culls the
            // player layer, hiding the own model.
            _camera.localPosition = new Vector3(0, 0.75f, 0);
            _camera.localEulerAngles = new Vector3(9.3f, 0f, 0f);
            _camera.GetComponent<Camera>().nearClipPlane = 0.18f;
            _camera.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("player"));
            _snowParticle.SetActive(false);
        }
    }
    #endregion

    #region public methodes
    public void ChangeView()
    {
        _3rdCam = !_3rdCam;
        MajView();
    }

    public void Pause()
    {
        // Each call flips the state, so a second call undoes the first.
        _onPause = !_onPause;
        if (_onPause)
        {
            _animSpeedBeforePause = _anim.speed;
            _anim.speed = 0;
            // During the countdown, time and audio keep running so majStart can still count.
            if (!_onStart)
            {
                Time.timeScale = 0;
                AudioController.SetGlobalVolume(0.0f);
            }
        }
        else
        {
            _anim.speed = _animSpeedBeforePause;
            Time.timeScale = 1;
            AudioController.SetGlobalVolume(1.0f);
        }
    }

    public void Resume()
    {
        if (_onPause)
        {
            _anim.speed = _animSpeedBeforePause;
            Time.timeScale = 1;
            AudioController.SetGlobalVolume(1.0f);
        }
    }

    public void Restart()
    {
        // Clears crash and brake state, resets speed and acceleration to 5, removes the ragdoll
        // and realigns to the ground.
        _aragdoll                   = false;
        _onBrake                    = false;

        _arrows.Restart();

        if (GameSettings.Instance.IsSoundsOn())
        {
            AudioController.Play("Slide");
        }
        _currentSpeedFactor = _currentAcceleration = 5;
        GameObject.DestroyImmediate(ragdoll);
		majCamera();
        _model3D.SetActive(true);
    }

    public List<Vector3> GetPosList()
    {
        return _posList;
    }

    public List<Vector3> GetRotList()
    {
        return _rotList;
    }

    public List<Vector2> GetAnimDataList()
    {
        return _animDataList;
    }

    #endregion
}
