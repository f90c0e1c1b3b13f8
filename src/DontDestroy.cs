/*
 * Keeps only the first instance across scene loads; later copies destroy themselves.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
public static bool musicloaded;
public void Awake (){
if(musicloaded) Destroy (gameObject);
else
{ musicloaded = true;
DontDestroyOnLoad(this);
}
}
public void Main (){ }
}
