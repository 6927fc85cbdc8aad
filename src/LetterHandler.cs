/*
 * Moves a letter button between the pool under Letters(Grid) and the first empty TextBox in
 * TextGrid1 to TextGrid4, with the box and the letter trading places. TweenLetter animates the
 * move, LetterSelect performs the swap at its midpoint, and the completion re-analyzes the answer
 * and continues any chained hint reveal. SwapLetterStatus keeps the AnswerLetter and OtherLetter
 * marks consistent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class LetterHandler : MonoBehaviour {

    GameObject inGameLetter;
    public bool inWord;
    /// <summary>
    /// Sibling index the letter held in the pool. Its parked box sits there until the letter
    /// returns.
    /// </summary>
    int LetterIndex;
    int textboxIndex;
    GameObject ingamebox;
    GameObject letterTobeMoved;
    /// <summary>
    /// LetterSelect flips inSet and inWord together.
    /// </summary>
    public bool inSet = true;
    public static List<GameObject> onlyTextBoxes = new List<GameObject>();

    // Tween animation to apply when selecting/deselecting the letter
    public TweenerClass tweenerOBJ;
    public Sequence LetterSelectSequence;

    public bool recycled;

    char[] answerArray;
    char[] ingameAnswerArray;

    void Awake()
    {
        inGameLetter = GameObject.Find("Letters(Grid)").gameObject;
        
        tweenerOBJ = GameObject.Find("Tweener").GetComponent<TweenerClass>();
    }

    void Start()
    {
        LetterSelectSequence = DOTween.Sequence().Pause(); 
    }

    /// <summary>
    /// Set by HintHandler so a hinted letter animates even when no empty box is found. It is
    /// cleared when the tween completes.
    /// </summary>
    public bool IsOverridden;

    public void TweenLetter(bool ishinted)
    {
        onlyTextBoxes.Clear();
        for (int i = 1; i < 5; i++)
        {
            GameObject tempOBJ = GameObject.Find("TextGrid" + i.ToString());
            for (int j = 0; j < tempOBJ.transform.childCount; j++)
            {
                if (tempOBJ.transform.GetChild(j).tag == "TextBox")
                    onlyTextBoxes.Add(tempOBJ.transform.GetChild(j).gameObject);
            }
        }

        // Animates when there is a box to fill, the letter is leaving a word, or a hint forces it.
        // A pool letter with no free box only plays the disabled sound.
        if (onlyTextBoxes.Count != 0 || inWord || IsOverridden)
        {
            Debug.Log (onlyTextBoxes.Count != 0 || inWord || IsOverridden);
            LetterSelectSequence = DOTween.Sequence().SetAutoKill(true).SetRecyclable(true);
            // Scales to zero, swaps at that point through LetterSelect, then scales back up, each
            // step taking LetterSelectDuration.
            LetterSelectSequence.Append(this.transform.DOScale(Vector3.zero, tweenerOBJ.LetterSelectDuration).OnComplete(
                () => LetterSelect(ishinted))).Append(this.transform.DOScale(Vector3.one, tweenerOBJ.LetterSelectDuration)).OnComplete(
                () => { Debug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");  TextBoxHandler.OnlyTextBoxes(onlyTextBoxes); AnalyzeInitialize.Analyze(); LevelCreator_UGUI.ColorRestore(); IsOverridden = false; 
                    // Chained reveal: with numberOfLettersToReveal at 3, this completion drops it
                    // to 2 and reveals again. The next drops it to 1 and reveals again, and the
                    // chain then ends.
                    if (HintHandler.numberOfLettersToReveal > 1)
                    {
                        HintHandler.numberOfLettersToReveal--;
                        HintHandler.revealLetter(false);
                    }
                });
            
        }
        else if (onlyTextBoxes.Count == 0)
        {
            LevelCreator_UGUI.soundManager.PlaySound("LetterDisabled");
        }
    }

    public void LetterSelect(bool hinted)
    {
        LevelCreator_UGUI.soundManager.PlaySound("Letter");

        tweenerOBJ.PicZoomSequence.PlayBackwards();
         
        onlyTextBoxes.Clear();
        for (int i = 1; i < 5; i++)
        {
            GameObject tempOBJ = GameObject.Find("TextGrid" + i.ToString());
            for (int j = 0; j < tempOBJ.transform.childCount; j++)
            {
                if (tempOBJ.transform.GetChild(j).tag == "TextBox")
                    onlyTextBoxes.Add(tempOBJ.transform.GetChild(j).gameObject);
            }
        }

        // From pool to word: the first TextBox found is parked in the pool at the letter's old
        // index and made transparent, while the letter takes the box's place in its grid.
        if (inSet && !inWord)
        {
            

            if (onlyTextBoxes.Count != 0)
            {
                LetterIndex = transform.GetSiblingIndex();

                if (onlyTextBoxes.Count > 0)
                {
                    ingamebox = onlyTextBoxes[0].gameObject;
                    GameObject textGridOBJ = ingamebox.transform.parent.gameObject;
                    textboxIndex = ingamebox.transform.GetSiblingIndex();

                    if (hinted)
                    {
                        letterTobeMoved = this.transform.gameObject;

                    }  
                    else
                        {
                            letterTobeMoved = this.transform.gameObject;
                        }

                    
                    ingamebox.transform.SetParent(inGameLetter.transform, false);
                    ingamebox.GetComponent<Image>().color = LevelCreator_UGUI.transparentColor;
                    ingamebox.transform.SetSiblingIndex(LetterIndex);
                    
                    letterTobeMoved.transform.SetParent(textGridOBJ.transform, false);                    
                    letterTobeMoved.transform.SetSiblingIndex(textboxIndex);
                }

                // A hinted letter stays in the word, with its button disabled.
                if (hinted)
                {
                    letterTobeMoved.GetComponent<Button>().interactable = false;
                }

                inSet = false;
                inWord = true;

            }
        }

        else if (inWord && !inSet)
        {
            GameObject backLetterOBJ = inGameLetter.transform.GetChild(LetterIndex).gameObject;
            backLetterOBJ.transform.SetParent(transform.parent.transform);
            backLetterOBJ.transform.SetSiblingIndex(transform.GetSiblingIndex());
            ingamebox.GetComponent<Image>().color = LevelCreator_UGUI.OpaqueColor;

            transform.SetParent(inGameLetter.transform,false);
            transform.SetSiblingIndex(LetterIndex);

            inSet = true;
            inWord = false;
        }

        AnalyzeInitialize.ReadAnswer();
        SwapLetterStatus();

        tweenerOBJ.PicZoomSequence.PlayBackwards();
    }

    /// <summary>
    /// When a decoy lands where it matches the answer, it becomes an AnswerLetter and another
    /// AnswerLetter of the same name is demoted, so the number of marks per character stays the
    /// same. Example: with answer BOB and a decoy B, placing the decoy in a B slot demotes a B that
    /// is unplaced or misplaced.
    /// </summary>
    void SwapLetterStatus()
    {
        answerArray = AnalyzeInitialize.analAnswer.ToCharArray();
        ingameAnswerArray = AnalyzeInitialize.ingameAnswer.ToCharArray();

        // A letter's answer position is its index among the boxes and letters of the text grids,
        // as both answer strings count them; a letter in the pool has none.
        List<GameObject> LetterinTextbox = new List<GameObject>();
        for (int i = 1; i < 5; i++)
        {
            GameObject textgrid = GameObject.Find("TextGrid" + i.ToString());
            if (textgrid.transform.childCount != 0)
                for (int j = 0; j < textgrid.transform.childCount; j++)
                {
                    if (textgrid.transform.GetChild(j).tag == "TextBox" || textgrid.transform.GetChild(j).tag == "Letter")
                    {
                        LetterinTextbox.Add(textgrid.transform.GetChild(j).gameObject);
                    }
                }
        }
        int position = LetterinTextbox.IndexOf(gameObject);

        if (this.transform.GetChild(0).name == "OtherLetter" && position != -1 && answerArray[position] == ingameAnswerArray[position])
        {
            this.transform.GetChild(0).name = "AnswerLetter";
            
            GameObject answerOBJToSwap = null;

            // There is no break, so the last matching pool letter is chosen. Grid letters are
            // searched only when the pool has none, and only those at a mismatched position.
            for (int i = 0; i < inGameLetter.transform.childCount; i++)
            {
                GameObject letterInBG = inGameLetter.transform.GetChild(i).gameObject;
                if (letterInBG.CompareTag("Letter") && letterInBG.name == this.transform.name && letterInBG.transform.GetChild(0).name == "AnswerLetter")
                {
                    answerOBJToSwap = letterInBG;
                }
            }
            if (answerOBJToSwap == null)
            {
                for (int i = 0; i < LetterinTextbox.Count; i++)
                {
                    GameObject letterInTextBox = LetterinTextbox[i].gameObject;
                    if (letterInTextBox.name == this.transform.name && letterInTextBox.transform.GetChild(0).name == "AnswerLetter" && answerArray[i] != ingameAnswerArray[i])
                    {
                        answerOBJToSwap = letterInTextBox;
                    }
                }

            }
            answerOBJToSwap.transform.GetChild(0).name = "OtherLetter";
        }
    }
}
