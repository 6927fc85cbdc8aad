/*
 * Sells two hints for diamonds: revealing one correct letter and removing decoy letters. Both read
 * the board by collecting the TextBox- and Letter-tagged children of TextGrid1 to TextGrid4 in
 * order, so list index i matches character i of AnalyzeInitialize.analAnswer and ingameAnswer. A
 * reveal finds the first mismatched position and brings a matching AnswerLetter there, either by
 * tweening it in through LetterHandler or by swapping it within the text grids. LetterHandler's
 * tween completion calls back into revealLetter to chain further reveals, and the use counts
 * persist in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SocialPlatforms;

public class HintHandler : MonoBehaviour {

    #region Value Init

    public static int lettersEliminated = 0;
    /// <summary>
    /// Diamond prices of the two hints, also written to the RevealCost and RemoveCost labels in
    /// Awake.
    /// </summary>
    private static int costOfReveal = 40;
    private static int costOfRemove = 50;

    private static GameObject inGameLetter;
    public static GameObject letterOBJToHint;
    public static  List<GameObject> onlyTextBoxes = new List<GameObject>();

    private Text revealCostText;
    private Text removeCostText;

    private static TweenerClass tweenerOBJ;

    /// <summary>
    /// Number of letters still to reveal in a chained reveal. Any value other than -1 lets
    /// revealLetter go ahead without checking diamonds, and LetterHandler keeps calling
    /// revealLetter(false) while the value is above 1.
    /// </summary>
    public static int numberOfLettersToReveal;
    static char[] answerArray;
    static char[] ingameAnswerArray;
    #endregion

    void Awake()
    {
        inGameLetter = GameObject.Find("Canvas").transform.FindChild("GameLayer").transform.FindChild("Letters(Grid)").gameObject;

        tweenerOBJ = GameObject.Find("Tweener").GetComponent<TweenerClass>();
        revealCostText = GameObject.Find("RevealCost").GetComponent<Text>();
        removeCostText = GameObject.Find("RemoveCost").GetComponent<Text>();
        revealCostText.text = costOfReveal.ToString();
        removeCostText.text = costOfRemove.ToString();

        // Resets the persisted remove count each time this object wakes, so removal starts again
        // at its first stage.
        RemoveCount = 0;
    }
    

    /// <summary>
    /// Reveals at most one letter per call, at the first position where the player's answer differs
    /// from the solution. isFromHint decides whether diamonds are charged and RevealCount advanced,
    /// and chained calls pass false.
    /// </summary>
    public static void revealLetter(bool isFromHint)
    {
        List<GameObject> onlyLettersAndTextBoxes = new List<GameObject>();

        for (int i = 1; i < 5; i++)
        {
            GameObject textgrid = GameObject.Find("TextGrid" + i);
            if (textgrid.transform.childCount != 0)
                for (int j = 0; j < textgrid.transform.childCount; j++)
                {
                    if (textgrid.transform.GetChild(j).tag == "TextBox" || textgrid.transform.GetChild(j).tag == "Letter")
                    {
                        onlyLettersAndTextBoxes.Add(textgrid.transform.GetChild(j).gameObject);
                    }
                }
        }


        TextBoxHandler.OnlyTextBoxes(onlyTextBoxes);
        // Either enough diamonds for a paid reveal or a pending chained reveal lets the reveal
        // run.
        if (LevelCreator_UGUI.DiamondsWithPlayer >= costOfReveal || numberOfLettersToReveal != -1)
        {
            answerArray = AnalyzeInitialize.analAnswer.ToCharArray();
            ingameAnswerArray = AnalyzeInitialize.ingameAnswer.ToCharArray();
            string letterToReveal = string.Empty;
            letterOBJToHint = null;


            for (int i = 0; i < answerArray.Length; i++)
            {
                if (answerArray[i] != ingameAnswerArray[i])
                {
                    letterToReveal = answerArray[i].ToString();

                    // The slot object at answer position i and its sibling index are captured
                    // before any reparenting, because the swap below needs the original places.
                    int indexOfLetter = onlyLettersAndTextBoxes[i].transform.GetSiblingIndex();
                    int indexOfOBJToHint;
                    Transform parentOfLetter=null;

                    Transform parentOfOBJToHint = onlyLettersAndTextBoxes[i].transform.parent.transform;


                    // The pool is searched first. The letter must be named after the needed
                    // character, still be interactable, and be marked AnswerLetter by the name of
                    // its first child.
                    for(int poolIndex=0;poolIndex<inGameLetter.transform.childCount;poolIndex++)
                    {
                        if (inGameLetter.transform.GetChild(poolIndex).name == letterToReveal && inGameLetter.transform.GetChild(poolIndex).GetComponent<Button>().interactable == true && inGameLetter.transform.GetChild(poolIndex).GetChild(0).name== "AnswerLetter")
                        {
                            letterOBJToHint = inGameLetter.transform.GetChild(poolIndex).gameObject;
                            break;
                        }
                        else
                        {
                            letterOBJToHint = null; 
                        }
                    }
                        
                    // Fallback: an AnswerLetter of that character already sitting in a text grid.
                    // Only this path sets parentOfLetter.
                    if (letterOBJToHint == null)
                    {
                        for (int j = 0; j < onlyLettersAndTextBoxes.Count; j++)
                        {
                            if (onlyLettersAndTextBoxes[j].name == letterToReveal && onlyLettersAndTextBoxes[j].GetComponent<Button>().interactable == true && onlyLettersAndTextBoxes[j].transform.GetChild(0).name == "AnswerLetter")
                            {
                                letterOBJToHint = onlyLettersAndTextBoxes[j].gameObject;
                                parentOfLetter = letterOBJToHint.transform.parent.transform;
                                break;
                            }
                        }
                    }

                    indexOfOBJToHint = letterOBJToHint.transform.GetSiblingIndex();

                    // For a pool letter, any letter occupying the slot is first tweened back out.
                    // The hinted letter is then flagged IsOverridden so TweenLetter runs even
                    // without an empty box, and it is tweened in with the hinted flag that locks
                    // it. Analysis happens when the tween completes.
                    if (letterOBJToHint.transform.parent.name == "Letters(Grid)")
                    {
                        if (onlyLettersAndTextBoxes[i].gameObject.tag == "Letter")
                        {
                            onlyLettersAndTextBoxes[i].GetComponent<LetterHandler>().TweenLetter(false);
                        }

                        letterOBJToHint.GetComponent<LetterHandler>().IsOverridden = true;
                        letterOBJToHint.GetComponent<LetterHandler>().TweenLetter(true);  
                    }
                    else if(letterOBJToHint.transform.parent.tag == "Textgrid")
                    {
                        onlyLettersAndTextBoxes[i].transform.SetParent(parentOfLetter);
                        onlyLettersAndTextBoxes[i].transform.SetSiblingIndex(indexOfOBJToHint);

                        letterOBJToHint.transform.SetParent(parentOfOBJToHint);
                        letterOBJToHint.transform.SetSiblingIndex(indexOfLetter);

                        letterOBJToHint.GetComponent<Button>().interactable = false;

                        AnalyzeInitialize.ReadAnswer();
                        AnalyzeInitialize.Analyze();
                    }                 

                    break;
                }

            }

            // Chained reveals pass false, so a multi-letter reveal is charged once, by the call
            // that starts it.
            if (isFromHint)
            {
                LevelCreator_UGUI.DiamondsWithPlayer -= costOfReveal;
                RevealCount++;
            }
        }
        else if (LevelCreator_UGUI.DiamondsWithPlayer < costOfReveal)
        {
            tweenerOBJ.NotificationEffect(GameObject.Find("DiamondNotification").gameObject);
        }
    }

    /// <summary>
    /// Number of decoys left after the first removal, which the second removal takes.
    /// </summary>
    static int Removethreshold=3;
    /// <summary>
    /// Every get reads through to PlayerPrefs and creates the key at 0 when it is absent. The
    /// setter writes the value back immediately.
    /// </summary>
    public static int RevealCount
    {
        get
        {
            if (PlayerPrefs.HasKey("RevealCount"))
            {
                revealcount = PlayerPrefs.GetInt("RevealCount");
            }
            else
            {
                revealcount = 0;
                PlayerPrefs.SetInt("RevealCount", revealcount);
            }
            return revealcount;
        }
        set
        {
            revealcount = value;
            PlayerPrefs.SetInt("RevealCount", revealcount);
        }
    }

    /// <summary>
    /// Same PlayerPrefs-backed pattern as RevealCount, under the RemoveCount key.
    /// </summary>
    public static int RemoveCount
    {
        get
        {
            if (PlayerPrefs.HasKey("RemoveCount"))
            {
                removeCount = PlayerPrefs.GetInt("RemoveCount");
            }
            else
            {
                removeCount = 0;
                PlayerPrefs.SetInt("RemoveCount", removeCount);
            }
            return removeCount;
        }
        set
        {
            removeCount = value;
            PlayerPrefs.SetInt("RemoveCount", removeCount);
        }
    }

    static int revealcount;
    static int removeCount;

    /// <summary>
    /// Removes decoy letters in two paid stages. Each stage picks at random among interactable
    /// letters whose first child is named OtherLetter, wherever they sit.
    /// </summary>
    public void RemoveLetter()
    {
        answerArray = AnalyzeInitialize.analAnswer.ToCharArray();
        ingameAnswerArray = AnalyzeInitialize.ingameAnswer.ToCharArray();

        if (LevelCreator_UGUI.DiamondsWithPlayer >= costOfRemove)
        {
            // Answer length without spaces, used to size the first removal.
            char[] totalLetters = AnalyzeInitialize.ANSWER.Replace(" ", string.Empty).ToCharArray();

            List<GameObject> lettersInGame = new List<GameObject>();

            int threshold=0;

            List<GameObject> onlyTextBoxes = new List<GameObject>();
            List<GameObject> OtherLetters = new List<GameObject>();

            List<GameObject> onlyLettersAndTextBoxes = new List<GameObject>();

            for (int i = 1; i < 5; i++)
            {
                GameObject textgrid = GameObject.Find("TextGrid" + i);
                if (textgrid.transform.childCount != 0)
                    for (int j = 0; j < textgrid.transform.childCount; j++)
                    {
                        if (textgrid.transform.GetChild(j).tag == "TextBox" || textgrid.transform.GetChild(j).tag == "Letter")
                        {
                            onlyLettersAndTextBoxes.Add(textgrid.transform.GetChild(j).gameObject);
                        }
                    }
            }


            // Candidates come from both the text grids and the pool. Only interactable
            // Letter-tagged objects count, so letters already removed are skipped.
            for (int i = 1; i < 5; i++)
            {
                GameObject textgrid = GameObject.Find("TextGrid" + i);
                if (textgrid.transform.childCount != 0)
                    for (int j = 0; j < textgrid.transform.childCount; j++)
                    {
                        GameObject letterInTextBox = textgrid.transform.GetChild(j).gameObject;
                        if (letterInTextBox.tag == "Letter" && letterInTextBox.GetComponent<Button>().interactable==true)
                        {
                            lettersInGame.Add(letterInTextBox.gameObject);
                        }
                    }
            }

            for (int i = 0; i < LevelCreator_UGUI.inGameLetter.transform.childCount; i++)
            {
                GameObject letterInBG = LevelCreator_UGUI.inGameLetter.transform.GetChild(i).gameObject;
                if (letterInBG.tag == "Letter" && letterInBG.GetComponent<Button>().interactable == true)
                {
                    lettersInGame.Add(letterInBG.gameObject);
                }
            }

            for (int i = 0; i < lettersInGame.Count; i++)
            {
                if (lettersInGame[i].transform.GetChild(0).name == "OtherLetter")
                {
                    OtherLetters.Add(lettersInGame[i].gameObject);
                }
            }



            // Stage sizes: with 16 letters and an answer of 6, the first removal takes 16 - 6 - 3
            // = 7 decoys, and the second takes the remaining 3 and disables the RemoveLetter
            // button. Any other count leaves threshold at 0.
            if (RemoveCount == 1)
            {
                threshold = Removethreshold;
                GameObject.Find("RemoveLetter").GetComponent<Button>().interactable = false;
            }
            else if (RemoveCount == 0)
            {
                threshold = LevelCreator_UGUI.TotalLettersinGame - totalLetters.Length - Removethreshold;
            }

            for (int i = 0; i < threshold; i++)
            {
                // Each pick is removed from OtherLetters afterwards, so no decoy is chosen twice.
                int randomLetterNumber = Random.Range(0, OtherLetters.Count);
                GameObject letterToRemove = OtherLetters[randomLetterNumber].gameObject;

                letterToRemove.GetComponent<Image>().color = LevelCreator_UGUI.transparentColor;
                letterToRemove.GetComponent<Button>().interactable = false;

                // A decoy sitting in a text grid is also tweened back out, freeing its box.
                if (letterToRemove.transform.parent.tag == "Textgrid")
                {
                    letterToRemove.GetComponent<LetterHandler>().TweenLetter(false);
                }

                OtherLetters.Remove(OtherLetters[randomLetterNumber].gameObject);
            }

            RemoveCount++;

            LevelCreator_UGUI.DiamondsWithPlayer -= costOfRemove;
        }
        else
        {
            
            tweenerOBJ.NotificationEffect(GameObject.Find("DiamondNotification").gameObject);
        }
    }

}
