/*
 * Starts a level from a gallery button by copying its LevelNo label into
 * AnalyzeInitialize.QuestionNumber, then plays the menu-to-gameplay transition unless one is
 * already running.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class GalButton : MonoBehaviour
{

    TweenerClass tweenerOBJ;
    void Awake()
    {
        tweenerOBJ = GameObject.Find("Tweener").GetComponent<TweenerClass>();
    }

    public void levelLoad()
    {

        AnalyzeInitialize.QuestionNumber = Convert.ToInt32(transform.FindChild("LevelNo").GetComponent<Text>().text);

        if (tweenerOBJ.MenuGameplayTransitionSequence.IsPlaying())
            return;

        tweenerOBJ.MenuGamePlayEffect(transform.gameObject, tweenerOBJ.PlaySeqScale, tweenerOBJ.PlaySeqFadeDuration);
        tweenerOBJ.LevelCreateEffect();
    }
}
