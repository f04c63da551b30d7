/*
 * Plays one-shot game sounds by name: static Play finds the scene's AudioControl, and its
 * PlaySound maps each Sound value to an AudioSource set in the inspector. The instance is found
 * lazily by scene search and also assigned in Start, so calls made before Start still work once
 * the object exists in the scene.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour 
{
	public AudioSource backgroundMusic;
	public AudioSource crystalAudio;
	public AudioSource powerUpAudio;
	public AudioSource colideEnemyAudio;
	public AudioSource missionFeedbackAudio;
	public AudioSource characterDeathAudio;
	public AudioSource landingAudio;
	public AudioSource jumpAudio;
	public AudioSource flyAudio;
	public AudioSource neutralizeEnemyAudio;
	public AudioSource specialAttack;
	public AudioSource steppedEnemy;
	public AudioSource missionGoal;
	public AudioSource menuGo;
	public AudioSource menuBack;

	private static AudioControl instance;
	/// <summary>
	/// Searches the scene only while the cached reference is null or destroyed; Unity's overloaded
	/// null check makes a destroyed instance count as missing.
	/// </summary>
	private static AudioControl Instance
	{
		get 
		{
			if( !instance )
			{
				instance = (AudioControl) GameObject.FindObjectOfType(typeof(AudioControl));
			}
			
			return instance;
		}
	}
	
	void Start () 
	{
		instance = this;
	}
	
	public static void Play(Sound sound)
	{
		// With no AudioControl in the scene the call does nothing.
		if(Instance == null) return;
		
		Instance.PlaySound(sound);
	}
	
	private void PlaySound(Sound sound)
	{	
		switch(sound)
		{
			case Sound.CharacterDeath: 
				characterDeathAudio.Play(); 	
				break;

			case Sound.Fly: 
				flyAudio.Play(); 	
				break;

			case Sound.Landing: 
				landingAudio.Play(); 	
				break;

			case Sound.Jump: 
				jumpAudio.Play(); 	
				break;

			case Sound.ColideEnemy: 
				colideEnemyAudio.Play(); 	
				break;

			case Sound.NeutralizeEnemy: 
				neutralizeEnemyAudio.Play(); 	
				break;

			case Sound.MissionFeedback: 
				missionFeedbackAudio.Play(); 	
				break;

			case Sound.SpecialAttack: 
				specialAttack.Play(); 	
				break;

			case Sound.Crystal: 
				crystalAudio.Play(); 	
				break;

			case Sound.PowerUp: 
				powerUpAudio.Play(); 	
				break;

			case Sound.MenuGo: 
				menuGo.Play(); 	
				break;

			case Sound.MenuBack: 
				menuBack.Play(); 	
				break;

			case Sound.SteppedEnemy: 
				steppedEnemy.Play(); 	
				break;

			case Sound.MissionGoal: 
				missionGoal.Play(); 	
				break;
		}
	}
	
	/// <summary>
	/// Values are implicit integers in declaration order; inserting or reordering members changes
	/// the number of any value already stored as an int, such as a serialized field.
	/// </summary>
	public enum Sound
	{
		CharacterDeath,
		ColideEnemy,
		Crystal,
		Fly,
		Landing,
		NeutralizeEnemy,
		MissionFeedback,
		Jump,
		PowerUp,
		SpecialAttack,
		MenuGo,
		MenuBack,
		SteppedEnemy,
		MissionGoal
	}
}
