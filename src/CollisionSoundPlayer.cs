/// <summary>
/// Plays the GameObject's attached audio whenever this object's physics collision begins.
/// </summary>
[System.Serializable]
public class CollisionSoundPlayer : UnityEngine.MonoBehaviour {
    public void OnCollisionEnter() {
        this.gameObject.audio.Play();
    }
    public void Main() {
    }
}
