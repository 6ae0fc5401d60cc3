/*
 * Glides the skier to a stop after the finish for 1.9 seconds, then turns off the snow particle
 * and disables itself. The Speed setter keeps 80% of the given speed and derives a per-second
 * decrease that reaches zero at 1.9 seconds: a speed of 25 becomes 20, falling by about 10.5 per
 * second.
 */
using UnityEngine;

public class SkierFinalController : MonoBehaviour {
    public  GameObject SnowParticle { get; set; }
    private float _elapsedTime = 0.0f;
    public  float Speed
    {
        get { return _speed; }
        set
        {
            _speed = value * 0.8f;
            _sub = _speed / 1.9f;
        }
    }

    private CharacterController _charCtrl = null;
    private float               _speed = 0f;
    private float               _sub   = 0f;

    // Use this for initialization
    void Start () {
        _charCtrl = transform.GetComponent<CharacterController>();
    }

    void Update () {
        if ((_elapsedTime += Time.deltaTime) > 1.9f)
        {
            SnowParticle.SetActive(false);
            enabled = false;
        }
        else
        {
            Quaternion rot = Quaternion.Euler(0, transform.eulerAngles.y, 0);

            _charCtrl.Move(rot * new Vector3(0, -20f, _speed * Time.deltaTime));
            _speed -= _sub * Time.deltaTime;
        }

    }
}
