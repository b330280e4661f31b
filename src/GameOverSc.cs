using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class GameOverSc : MonoBehaviour
{
    private Text scoreLabel;
    void Start()
    {
        scoreLabel = GameObject.Find("Canvas/ScoreLabel").GetComponent<Text>();
        Hashtable props = new Hashtable();
        // Counts up from 0 to the score over 3 seconds; the int from and to make iTween report
        // ints.
        props.Add("from", 0);
        props.Add("to", Data.getScore());
        props.Add("time", 3.0f);
        props.Add("onupdate", "onScoreUpdate");
        iTween.ValueTo(gameObject, props);
    }
    void onScoreUpdate(int value)
    {
        scoreLabel.text = "Score:" + value;
    }
}
