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
        // Counts up from 0 to the score over 3 seconds; iTween reports floats, shown cut to ints.
        props.Add("from", 0f);
        props.Add("to", (float)Data.getScore());
        props.Add("time", 3.0f);
        props.Add("onupdate", "onScoreUpdate");
        iTween.ValueTo(gameObject, props);
    }
    void onScoreUpdate(float value)
    {
        scoreLabel.text = "Score:" + (int)value;
    }
}
