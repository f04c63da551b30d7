/*
 * A scene singleton with no behaviour of its own: Awake registers the instance, and Instance falls
 * back to a scene search.
 */
using UnityEngine;

public class SpecialSkillsManager : MonoBehaviour {

	static SpecialSkillsManager _instance;
	
	void Awake()
	{
		_instance = this;
	}
    
	public static SpecialSkillsManager Instance{
		get{
			if ( _instance == null ) {
				_instance = (SpecialSkillsManager) GameObject.FindObjectOfType(typeof(SpecialSkillsManager));
			}
			return _instance;
		}
	}
}
