/*
 * Gives an object a continuous bob: on Start it adds a TweenPosition that ping-pongs its local
 * position between where it started and one unit lower.
 */
using UnityEngine;

public class GameItemTween : MonoBehaviour {

    private TweenPosition tween;

    void Start() {
        tween = gameObject.AddComponent<TweenPosition>();
        tween.from = transform.localPosition;
        tween.to = new Vector3(transform.localPosition.x, transform.localPosition.y - 1, transform.localPosition.z);
        tween.style = UITweener.Style.PingPong;
        tween.enabled = true;
        tween.ResetToBeginning();
    }

    void Update() {

    }
}
