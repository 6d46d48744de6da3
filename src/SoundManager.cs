/*
 * Keeps one audio object alive across scene loads and exposes static calls that play or stop its
 * named child AudioSources, so callers need no reference to it. The on/off choice lives in the
 * static soundOn and is stored in PlayerPrefs under SoundOn as 1 or 0. Every change and every
 * scene load reapplies it to the background music on Canvas and Canvas/Panel. Effects play only
 * while soundOn is true, but stopping ignores it. The child references are filled in Awake, so the
 * Play and Stop calls depend on that instance having woken first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

	/// <summary>
	/// Static references to this instance's children, shared by all static calls; a duplicate
	/// instance is destroyed before it can overwrite them.
	/// </summary>
	static private GameObject clock, phone, bell, money, calling, doorNock, doorBell, doorOpen, phoneSMS, writeOnPaper, throwPaper, clickInterface, clickChoiceser, clickNext;

	public static bool soundOn = false;

	private void Awake()
	{
		// The object is kept before the duplicate check, so a copy in a later scene finds two
		// instances and destroys itself, leaving the first one alive.
		DontDestroyOnLoad(this.gameObject);
		
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			clock = this.transform.FindChild("Clock").gameObject;
			phone = this.transform.FindChild("Phone").gameObject;
			bell = this.transform.FindChild("Bell").gameObject;
			money = this.transform.FindChild("Money").gameObject;
			calling = this.transform.FindChild("Calling").gameObject;
			doorNock = this.transform.FindChild("DoorNock").gameObject;
			doorBell = this.transform.FindChild("DoorBell").gameObject;
			doorOpen = this.transform.FindChild("DoorOpen").gameObject;
			phoneSMS = this.transform.FindChild("PhoneSMS").gameObject;
			writeOnPaper = this.transform.FindChild("WriteOnPaper").gameObject;
			throwPaper = this.transform.FindChild("ThrowPaper").gameObject;
			clickInterface = this.transform.FindChild("Click_Interface").gameObject;
			clickChoiceser = this.transform.FindChild("Click_Choiceser").gameObject;
			clickNext = this.transform.FindChild("Click_Next").gameObject;
			// Without a saved choice, SoundOn runs, so sound starts enabled and 1 is written.
			if(PlayerPrefs.HasKey("SoundOn"))
			{
				soundOn = PlayerPrefs.GetInt("SoundOn") != 0;
				CheckBackgroundMusic();
			}
			else
			{
				SoundOn();
			}
		}
		
	}

	/// <summary>
	/// Runs on each scene load for the surviving instance: the bell, clock, phone and calling
	/// sources are stopped, other effects keep playing, and the new scene's music is matched to
	/// soundOn.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		StopAllEffect();
		CheckBackgroundMusic();
	}

	/// <summary>
	/// Sets the enabled state of the Canvas AudioSource and of Canvas/Panel's AudioSource to
	/// soundOn; a missing Canvas, Panel or source is skipped without error.
	/// </summary>
	public static void CheckBackgroundMusic()
	{
		GameObject canvasObj = GameObject.Find("Canvas");
		
		if (canvasObj != null)
		{
			//Osnovna pozadinska muzika
			if (canvasObj.GetComponent<AudioSource>() != null)
			{
				canvasObj.GetComponent<AudioSource>().enabled = soundOn;
			}
			//Pozadinska muzika kod izbora
			if (canvasObj.transform.FindChild("Panel") != null)
			{
				AudioSource panelAudioSource = canvasObj.transform.FindChild("Panel").GetComponent<AudioSource>();
				if (panelAudioSource != null)
				{
					panelAudioSource.enabled = soundOn;
				}
			}
		}
	}

	/// <summary>
	/// Goes through SoundOff or SoundOn, so the flipped value is also saved and applied to the
	/// music.
	/// </summary>
	public static void SoundSwitch() {
		if (soundOn)
			SoundOff();
		else
			SoundOn();
	}
	
	/// <summary>
	/// Writes and saves PlayerPrefs immediately, then updates the music; effects already playing
	/// are not stopped.
	/// </summary>
	public static void SoundOff() {
		soundOn = false;
		PlayerPrefs.SetInt("SoundOn", 0);
		PlayerPrefs.Save();
		CheckBackgroundMusic();
	}

	public static void SoundOn() {
		soundOn = true;
		PlayerPrefs.SetInt("SoundOn", 1);
		PlayerPrefs.Save();
		CheckBackgroundMusic();
	}

	/// <summary>
	/// Maps a name to its Play method; ClassroomQuiet loads Audio/UcionicaTisina from Resources
	/// into the Canvas AudioSource and plays it, subject to soundOn like the other effects, and an
	/// unknown name only logs an error.
	/// </summary>
	public static void SoundAction(string sound) 
	{
		switch(sound)
		{
		case "Clock":
			PlayClock();
			break; 
		case "Phone":
			PlayPhone();
			break;
		case "Bell":
			PlayBell();
			break;
		case "Money":
			PlayMoney();
			break;
		case "Calling":
			PlayCalling();
			break;
		case "DoorNock":
			PlayDoorNock();
			break;
		case "DoorBell":
			PlayDoorBell();
			break;
		case "DoorOpen":
			PlayDoorOpen();
			break;
		case "ThrowPaper":
			PlayThrowPaper();
			break;
		case "WriteOnPaper":
			PlayWriteOnPaper();
			break;
		case "PhoneSMS":
			PlayPhoneSMS();
			break;
		
		case"ClassroomQuiet":
			
			GameObject.Find("Canvas").GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/UcionicaTisina");
			PlayOnObject(GameObject.Find("Canvas"));
			break;
		default:
			Debug.LogError("Ne postoji akcija za SoundAction_" + sound);
			break;
		}
	}
	
	
	/// <summary>
	/// Accepts the same names as SoundAction except Money and ClassroomQuiet, which reach the error
	/// log here.
	/// </summary>
	public static void SoundStopAction(string sound)
	{
		switch(sound)
		{
		case "Clock":
			StopClock();
			break; 
		case "Phone":
			StopPhone();
			break;
		case "Bell":
			StopBell();
			break;
		case "Calling":
			StopCalling();
			break;
		case "DoorNock":
			StopDoorNock();
			break;
		case "DoorBell":
			StopDoorBell();
			break;
		case "DoorOpen":
			StopDoorOpen();
			break;
		case "ThrowPaper":
			StopThrowPaper();
			break;
		case "WriteOnPaper":
			StopWriteOnPaper();
			break;
		case "PhoneSMS":
			StopPhoneSMS();
			break;
		default:
			Debug.LogError("Ne postoji akcija za SoundAction_" + sound);
			break;
		}
	}
	
	
	public static void StopAllEffect() {

		StopBell();
		StopClock();
		StopPhone();
		StopCalling();
	}
	
	//Action PLAY
	public static void PlayClock() {
		PlayOnObject(clock);
	}
	
	public static void StopClock() {
		StopOnObject(clock);
	}
	
	public static void PlayPhone() {
		PlayOnObject(phone);
	}
	
	public static void StopPhone() {
		StopOnObject(phone);
	}
	
	public static void PlayBell() {
		PlayOnObject(bell);
	}

	public static void StopBell() {
		StopOnObject(bell);
	}

	public static void PlayMoney() {
		PlayOnObject(money);
	}
	
	public static void StopMoney() {
		StopOnObject(money);
	}
	
	public static void PlayCalling()
	{
		PlayOnObject(calling);
	}
	
	public static void StopCalling()
	{
		StopOnObject(calling);
	}
	
	public static void PlayDoorNock(){
		PlayOnObject(doorNock);
	}

	public static void StopDoorNock(){
		StopOnObject(doorNock);
	}

	public static void PlayDoorBell(){
		PlayOnObject(doorBell);
	}

	public static void StopDoorBell(){
		StopOnObject(doorBell);
	}

	public static void PlayDoorOpen(){
		PlayOnObject(doorOpen);
	}

	public static void StopDoorOpen(){
		StopOnObject(doorOpen);
	}

	public static void PlayPhoneSMS(){
		PlayOnObject(phoneSMS);
	}

	public static void StopPhoneSMS(){
		StopOnObject(phoneSMS);
	}

	public static void PlayWriteOnPaper(){
		PlayOnObject(writeOnPaper);
	}
	
	public static void StopWriteOnPaper(){
		StopOnObject(writeOnPaper);
	}
	
	public static void PlayThrowPaper(){
		PlayOnObject(throwPaper);
	}


	public static void StopThrowPaper(){
		StopOnObject(throwPaper);
	}

	public static void PlayClickInterface()
	{
		PlayOnObject(clickInterface);	
	}

	public static void StopClickInterface()
	{
		StopOnObject(clickInterface);	
	}

	public static void PlayClickChoiceser()
	{
		PlayOnObject(clickChoiceser);	
	}

	public static void StopClickChoiceser()
	{
		StopOnObject(clickChoiceser);	
	}

	public static void PlayClickNext()
	{
		PlayOnObject(clickNext);	
	}

	public static void StopClickNext()
	{
		StopOnObject(clickNext);	
	}

	public static void PlayOnObject(GameObject childSource)
	{
		// Plays only when sound is on and the object has an AudioSource; otherwise the call does
		// nothing.
		if (childSource.GetComponent<AudioSource>() != null && soundOn) {
			childSource.GetComponent<AudioSource>().Play();
		}
	}
	
	public static void StopOnObject(GameObject childSource)
	{
		
		// Stop works whether sound is on or off, so an effect that was playing when sound was
		// switched off can still be stopped.
		if (childSource.GetComponent<AudioSource>() != null)
		{
			childSource.GetComponent<AudioSource>().Stop();
		}
	}
	
	/// <summary>
	/// Muting affects only the direct children of this object and leaves playback, soundOn and
	/// PlayerPrefs untouched, unlike StopOnObject or SoundOff; UnmuteAllSounds reverses it.
	/// </summary>
	public void MuteAllSounds(){
		foreach (Transform child in transform) { //anything inside AudioManager object.
			if(child.GetComponent<AudioSource>() != null)
				child.GetComponent<AudioSource>().mute = true;
		}
	}
	
	public void UnmuteAllSounds(){
		foreach (Transform child in transform) { //anything inside AudioManager object.
			if(child.GetComponent<AudioSource>() != null)
				child.GetComponent<AudioSource>().mute = false;
		}
	}
}
