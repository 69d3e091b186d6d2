/*
 * Same keep-first rule, with its own static slot separate from DontDestoryObject's.
 */
using UnityEngine;

public class DontDestoryObjectPopUp : MonoBehaviour {

	private static DontDestoryObjectPopUp _instance;
	void Awake()
	{
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad(this);
		} else if (this != _instance)
			Destroy (this.gameObject);
	}

}
