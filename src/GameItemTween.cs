using UnityEngine;

/// <summary>
/// Bobs the object between its start position and 1 unit lower, forever.
/// </summary>
public class GameItemTween : MonoBehaviour {

    private TweenPosition tween;

    void Start() {
        tween = gameObject.AddComponent<TweenPosition>();
        tween.from = transform.position;
        tween.to = new Vector3(transform.position.x, transform.position.y - 1, transform.position.z);
        tween.style = UITweener.Style.PingPong;
        tween.enabled = true;
        // PingPong loops back and forth; ResetToBeginning starts it at from.
        tween.ResetToBeginning();
    }

    void Update() {

    }
}
