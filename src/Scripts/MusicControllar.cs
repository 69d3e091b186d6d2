using UnityEngine;

// The script on the background-music object: MainMenu finds it to play or stop its AudioSource.
public class MusicControllar : MonoBehaviour 
{
}
