/*
 * Start caches the car components, then destroys the flame particles, the audio source and this
 * component.
 */
using UnityEngine;

public class ExaustFlames : MonoBehaviour {
	public ParticleSystem system;
	public AudioSource _audio;
	
	private CarInput _carInput;
	private Drivetrain _Drivetrain;
	
	private float timeDelta;

	void Start () 
	{
		_carInput = gameObject.GetComponent<CarInput>();
		_Drivetrain = gameObject.GetComponent<Drivetrain>();
		if(system)
		{
			Destroy(system.gameObject);
		}
		
		if(_audio)
		{
			Destroy(_audio);
		}
		
		Destroy(this);
	}
	
	void Update () 
	{
		
		if (_audio == null)
		{
			return;	
		}
		
		// Random.Range(0,10) gives 0 to 9, so this fires 7 times in 10 and the off-throttle case
		// below 1 in 10. Each opens a 0.1s window that emits 22 particles per frame, about 6
		// frames at 60 fps.
		if (_Drivetrain.changingGear && !_audio.isPlaying && Random.Range(0,10)>2)
		{	
			_audio.Play();
			timeDelta = 0.1f;
		}

		if (timeDelta < 0.01f)
		{
			if( _carInput.CarThrottle == 0 && _Drivetrain.rpm > 5000 && !_audio.isPlaying && Random.Range(0,10)>8)
			{
				_audio.Play();
				timeDelta = 0.1f;
			}
		}
		else
		{
			timeDelta = timeDelta - Time.deltaTime;
			system.Emit(22);
		}
	}
}
