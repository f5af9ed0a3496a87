/*
 * Plays the game's sounds and music from one object kept alive across scene loads. Short effects
 * are clips played with PlayOneShot on the AudioSource attached to this GameObject, and each is
 * skipped when its clip is unassigned. Looping sounds have their own AudioSources, which the loop
 * methods start or stop from a bool. Three music sources, background, dress-up and operation, are
 * switched by stopping one and playing another. Some voice methods pick a clip at random, one
 * takes a caller-given index.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
		public bool isTesting;
		/// <summary>
		/// Separate sources, so each loop or music track can play alongside the one-shot effects
		/// and be stopped on its own.
		/// </summary>
		public AudioSource backgroundLoop;
		public AudioSource babyCry;
		public AudioSource babyDressUp;
		public AudioSource heartBeat;
		public AudioSource shower;
		public AudioSource rubbing;
		public AudioSource electricitySound;
		public AudioSource robotWalkBlue;
		public AudioSource robotWalkRed;
		public AudioSource operationSceneSound;
		/// <summary>
		/// Clips from here down are played on this GameObject's own AudioSource, which must exist
		/// for the play methods to work.
		/// </summary>
		public AudioClip buttonClick;
		public AudioClip drink;
		public AudioClip eating;
		public AudioClip sparkle;
		public AudioClip babySmile;
		public AudioClip injectionPush;
		public AudioClip nebulizer;
		public AudioClip scissor;
		public AudioClip toolMove;
		public AudioClip ouch;
		public AudioClip laser;
		public AudioClip dipSound;
		public AudioClip sucking;
		public AudioClip thermometer;
		public AudioClip ecgSound;
		public AudioClip delicious;
		public AudioClip sweet;
		public AudioClip yummy;
		public AudioClip amazing;
		public AudioClip awesome;
		public AudioClip fabulous;
		public AudioClip great;
		public AudioClip wow;
		public AudioClip germ1;
		public AudioClip germ2;
		public AudioClip germ3;
		public AudioClip germ4;
		public AudioClip germ5;
		public AudioClip germ6;
		public AudioClip batHit;
		public AudioClip bomb;
		public AudioClip shutter;
		public AudioClip germKill;
		public AudioClip coins;
		public AudioClip time;
		public AudioClip path;
		public AudioClip electricity;
		public AudioClip carCrashSound;
		public AudioClip rightDonut;
		public AudioClip wrongSeaCreature;
		public AudioClip greatJob;
		public AudioClip rightLight;
		public bool showDebugLogs;
		private static SoundManager _instance;
		public SoundManager(){
		}
		/// <summary>
		/// Falls back to searching the scene when Awake has not yet registered an instance, and
		/// keeps the one found across scene loads.
		/// </summary>
		public static SoundManager instance {
			get {
				if (_instance == null) {
					_instance = FindObjectOfType<SoundManager>();
					DontDestroyOnLoad(_instance.gameObject);
				}

				return _instance;
			}
		}

		/// <summary>
		/// The first instance registers itself and persists; a later duplicate destroys its
		/// GameObject, so sounds keep coming from one object.
		/// </summary>
		void Awake ()
		{
			if (_instance == null) {
				_instance = this;
				DontDestroyOnLoad(this);
			} else if (this != _instance) {
				Destroy (this.gameObject);
			}
		}
		

		void Update ()
		{
				
		}

		void Start ()
		{
		}
		/// <summary>
		/// Unity's AudioSource volume runs from 0 for silent to 1 for full.
		/// </summary>
		public void SetBackgroundMusicVolume(float value){
			backgroundLoop.volume = value;
		}
		/// <summary>
		/// 1 is normal playback; higher values play the loop faster and higher in tone.
		/// </summary>
		public void SetBackgroundMusicPitch(float value){
			backgroundLoop.pitch = value;
		}
		/// <summary>
		/// PlayOneShot layers clips, so rapid clicks overlap instead of cutting each other off.
		/// </summary>
		public void PlayButtonClickSound ()
		{
				if (buttonClick) {
						GetComponent<AudioSource> ().PlayOneShot (buttonClick);
				}
		}
		public void PlayEatingSound ()
		{
			if (eating) {
				GetComponent<AudioSource> ().PlayOneShot (eating);
			}
		}

		public void PlayDrinkSound ()
		{
			if(drink){
				GetComponent<AudioSource> ().PlayOneShot (drink);
			}
		}
		
		public void PlaySparkleSound ()
		{
			if (sparkle) {
				GetComponent<AudioSource> ().PlayOneShot (sparkle);
			}
		}
		
		public void PlayBabySmileMusic ()
		{
			if (babySmile) {
				GetComponent<AudioSource> ().PlayOneShot (babySmile);
			}
		}
		
		public void PlayInjectionMusic ()
		{
			if (injectionPush) {
				GetComponent<AudioSource> ().PlayOneShot (injectionPush);
			}
		}
		
		public void PlayNebulizerMusic ()
		{
			if (nebulizer) {
				GetComponent<AudioSource> ().PlayOneShot (nebulizer);
			}
		}
		
		public void PlayScissorSound ()
		{
			if (scissor) {
				GetComponent<AudioSource> ().PlayOneShot (scissor);
			}
		}
		public void PlayToolMoveSound ()
		{
			if (toolMove) {
				GetComponent<AudioSource> ().PlayOneShot (toolMove);
			}
		}
		
		public void PlayOuchSound ()
		{
			if(ouch){
				GetComponent<AudioSource> ().PlayOneShot (ouch);
			}
		}
		
		public void PlayLaserSound ()
		{
			if(laser){
				GetComponent<AudioSource> ().PlayOneShot (laser);
			}
		}
		
		public void PlayDipSound ()
		{
		if(dipSound){
			GetComponent<AudioSource> ().PlayOneShot (dipSound);
		}
		}
		
		public void PlaySuckingSound ()
		{
			if(sucking){
				GetComponent<AudioSource> ().PlayOneShot (sucking);
			}
		}
		
		public void PlayThermometerSound ()
		{
			if(thermometer){
				GetComponent<AudioSource> ().PlayOneShot (thermometer);
			}
		}
		
		public void PlayECGSound ()
		{
			if(ecgSound){
			GetComponent<AudioSource> ().PlayOneShot (ecgSound);
			}
		}
		public void PlayWrongSeaCreatureSound()
		{
			if(wrongSeaCreature){
				GetComponent<AudioSource>().PlayOneShot(wrongSeaCreature);
			}
		}
		public void PlayRightLightSound(){
			if(rightLight){
				GetComponent<AudioSource>().PlayOneShot(rightLight);
			}
		}
		public void PlayRightDonutSound(){
			if(rightDonut){
				GetComponent<AudioSource>().PlayOneShot(rightDonut);
			}
		}
		public void PlayGreatJobSound(){
			if(greatJob){
				GetComponent<AudioSource>().PlayOneShot(greatJob);
			}
		}
		public void PlayElectricSound(){
			if(electricity){
				GetComponent<AudioSource>().PlayOneShot(electricity);
			}
		}
		public void PlayCarCrashSound(){
			if(carCrashSound){
				GetComponent<AudioSource>().PlayOneShot(carCrashSound);
			}
		}
		public void PlayGermKillSound(){
			if(germKill){
				GetComponent<AudioSource> ().PlayOneShot(germKill);
			}
		}
		public void PlayCoinsSound(){
			if(coins){
				GetComponent<AudioSource> ().PlayOneShot(coins);
			}
		}
		public void PlayTimeSound(){
			if(time){
				GetComponent<AudioSource> ().PlayOneShot(time);
			}
		}
		public void PlayBombSound() {
			if(bomb){
				GetComponent<AudioSource> ().PlayOneShot(bomb);
			}
		}
		public void PlayBatHitSound() {
			if(batHit){
				GetComponent<AudioSource> ().PlayOneShot(batHit);
 			}
		}
		public void PlayPathSound() {
			if(path) {
				GetComponent<AudioSource> ().PlayOneShot(path);
			}
		}
		public void PlayShutterSound() {
			if(shutter){
				GetComponent<AudioSource> ().PlayOneShot(shutter);
			}
		}
		/// <summary>
		/// Random.Range with ints excludes the upper bound, so the result is 1, 2 or 3, each mapped
		/// to one voice clip; the default branch is not reached.
		/// </summary>
		public void PlayRandomAppreciationVoice() {
			int randomIndex = UnityEngine.Random.Range (1, 4);
			switch (randomIndex) {
			case 1:
				if (delicious) {
						GetComponent<AudioSource> ().PlayOneShot (delicious);
				}
				break;
			case 2:
				if (sweet) {
						GetComponent<AudioSource> ().PlayOneShot (sweet);
				}
				break;
			case 3:
				if (yummy) {
						GetComponent<AudioSource> ().PlayOneShot (yummy);
				}
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// The caller chooses the clip: 0 amazing, 1 awesome, 2 fabulous, 3 great, 4 wow; any other
		/// id plays nothing.
		/// </summary>
		public void PlayRandomAmazingVoice(int id) {
			switch (id) {
			case 0:
				if (amazing) {
						GetComponent<AudioSource> ().PlayOneShot (amazing);
				}
				break;
				
			case 1:
				if (awesome) {
						GetComponent<AudioSource> ().PlayOneShot (awesome);
				}
				break;
			case 2:
				if (fabulous) {
						GetComponent<AudioSource> ().PlayOneShot (fabulous);
				}
				break;
			case 3:
				if (great) {
						GetComponent<AudioSource> ().PlayOneShot (great);
				}
				break;
			case 4:
				if (wow) {
						GetComponent<AudioSource> ().PlayOneShot (wow);
				}
				break;
			default :
				break;
			}
		}
		public void PlayRandomGermSounds() {
			// The upper bound is exclusive, so this yields 0 to 5, one value for each of the six
			// germ clips.
			int randomGermIndex = Random.Range (0, 6);
			switch (randomGermIndex) {
			case 0:
				if (germ1) {
						GetComponent<AudioSource> ().PlayOneShot (germ1);
				}
				break;
			case 1:
				if (germ2) {
						GetComponent<AudioSource> ().PlayOneShot (germ2);
				}
				break;
			case 2:
				if (germ3) {
						GetComponent<AudioSource> ().PlayOneShot (germ3);
				}
				break;
			case 3:
				if (germ4) {
						GetComponent<AudioSource> ().PlayOneShot (germ4);
				}
				break;
			case 4:
				if (germ5) {
						GetComponent<AudioSource> ().PlayOneShot (germ5);
				}
				break;
			case 5:
				if (germ6) {
						GetComponent<AudioSource> ().PlayOneShot (germ6);
				}
				break;
				default :
					break;
			}
		}

		public void PlayBabyCryLoop (bool enable)
		{
				// Play is skipped while the source is already playing, so calling this every frame
				// does not restart the loop. With babyCry unassigned, nothing is played or stopped.
				if (babyCry && enable) {
						if(!babyCry.isPlaying) {
							babyCry.Play ();
						}
				} else if (babyCry) {
						babyCry.Stop();
				}
		}

		/// <summary>
		/// Same start-or-stop pattern as PlayBabyCryLoop: a playing loop is left running, and false
		/// stops it.
		/// </summary>
		public void PlayHeartBeatLoop (bool enable)
		{
				if (heartBeat && enable) {
					
					if(!heartBeat.isPlaying) {
						heartBeat.Play ();
					}
				} else if (heartBeat) {
						heartBeat.Stop();
				}
		}
		
		/// <summary>
		/// Passing true repeatedly keeps one shower loop going; passing false stops it.
		/// </summary>
		public void PlayShowerLoop (bool enable)
		{
				if (shower && enable) {
						if(!shower.isPlaying) {
							shower.Play ();
						}
				} else if (shower) {
						shower.Stop();
				}
		}
		
		public void PlayRubbingLoop (bool enable)
		{
				if (rubbing && enable) {
						if(!rubbing.isPlaying) {
							rubbing.Play ();
						}
				} else if (rubbing) {
						rubbing.Stop();
				}
		}

		public void PlayElectricitySoundLoop (bool enable)
		{
			if (electricitySound && enable) {
				if(!electricitySound.isPlaying) {
					electricitySound.Play ();
				}
			} else if (electricitySound) {
				electricitySound.Stop();
			}
		}

		/// <summary>
		/// The blue and red robots have their own sources, so both walk loops can sound at once.
		/// </summary>
		public void PlayRobotWalkBlueLoop (bool enable)
		{
			if (robotWalkBlue && enable) {
				if(!robotWalkBlue.isPlaying) {
					robotWalkBlue.Play ();
 				}
			} else if (robotWalkBlue) {
				robotWalkBlue.Stop();
			}
		}

		public void PlayRobotWalkRedLoop (bool enable)
		{
			if (robotWalkRed && enable) {
				if(!robotWalkRed.isPlaying) {
					robotWalkRed.Play ();
				}
			} else if (robotWalkRed) {
				robotWalkRed.Stop();
			}
		}

		/// <summary>
		/// Stops only this GameObject's shared AudioSource, not the dedicated loop or music
		/// sources.
		/// </summary>
		public void StopCurrentSound ()
		{
				GetComponent<AudioSource> ().Stop ();
		}

		/// <summary>
		/// These music methods have no null checks, so backgroundLoop, babyDressUp and
		/// operationSceneSound must be assigned. The operation track is not stopped here.
		/// </summary>
		public void PlayDressUpMusic(){
				backgroundLoop.Stop ();
				babyDressUp.Play ();
		}

		/// <summary>
		/// Both other music tracks are stopped first, so only the background loop is left playing.
		/// </summary>
		public void PlayBackgroundMusic(){
			babyDressUp.Stop ();
			operationSceneSound.Stop ();
			backgroundLoop.Play ();
		}
		
		/// <summary>
		/// Dress-up music is not stopped here, only the background loop.
		/// </summary>
		public void PlayOperationTheatreMusic(){
			backgroundLoop.Stop();
			operationSceneSound.Play ();
		}
		}
