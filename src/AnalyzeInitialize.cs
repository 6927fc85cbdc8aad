/*
 * Holds the static state of the current picture puzzle. This includes the level number saved in
 * PlayerPrefs, the current answer, the player's typed answer and the two clue images. Awake finds
 * the scene objects that every static method relies on, so it must run before those methods are
 * called. AssignImages loads the clue pictures for the current level. ReadAnswer builds
 * ingameAnswer from the letter grids, and Analyze then compares it with analAnswer. A correct
 * answer advances the level, records it as completed, logs analytics on every tenth level and
 * plays the completion effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class AnalyzeInitialize : MonoBehaviour
{
    private static string Answer;
    private static GameObject analyzeAnswerGrid;
    public static GameObject wrong;
    private static int questionNumber;
    public static string ingameAnswer = string.Empty;
    private static TweenerClass tweenerOBJ;

    public static RawImage image1;
    public static RawImage image2;

    public static string analAnswer;

    public static bool levelAlreadyPlayed;

    /// <summary>
    /// The setter saves the value and refreshes the level label. The label text is read back
    /// through the getter, so it shows the clamped number.
    /// </summary>
    public static int QuestionNumber
    {
        get
        {
            // Stored values below 1 are raised to 1, so QuestionNumber - 1 is never negative when
            // indexing the questions array. Values past the last answer count as one past it: every
            // answer solved.
            if (PlayerPrefs.HasKey("QuestionNumber"))
            {
                questionNumber = PlayerPrefs.GetInt("QuestionNumber");

                if (questionNumber < 1)
                {
                    questionNumber = 1;
                }
                else if (questionNumber > LevelCreator_UGUI.questions.Length + 1)
                {
                    questionNumber = LevelCreator_UGUI.questions.Length + 1;
                }
            }
            else
            {
                questionNumber = 1;

                PlayerPrefs.SetInt("QuestionNumber", questionNumber);

                // The QuestionNumber read here takes the HasKey branch because the key was just
                // stored. It returns 1 without recursing again.
                LevelCreator_UGUI.levelText.GetComponent<Text>().text = QuestionNumber.ToString();
            }

            return questionNumber;
        }
        set
        {
            questionNumber = value;
            PlayerPrefs.SetInt("QuestionNumber", questionNumber);

            LevelCreator_UGUI.levelText.GetComponent<Text>().text = QuestionNumber.ToString();
        }
    }

    public static string ANSWER
    {
        get
        {
            return Answer;
        }
        set
        {
            Answer = value;
        }
    }

    void Awake()
    {
        image1 = GameObject.Find("1").GetComponent<RawImage>();
        image2 = GameObject.Find("2").GetComponent<RawImage>();

        wrong = GameObject.FindGameObjectWithTag("Wrong").gameObject;
        tweenerOBJ = GameObject.Find("Tweener").GetComponent<TweenerClass>();
    }

    public static void AssignImages()
    {
        // QuestionNumber counts from 1, so the question for level 1 is questions[0].
        ANSWER = LevelCreator_UGUI.questions[QuestionNumber - 1];

        // Each answer has two textures under Resources. For example, the answer CAT loads
        // Sprites/Questions/CAT1 and CAT2.
        string path1 = "Sprites/Questions/" + ANSWER + "1";
        string path2 = "Sprites/Questions/" + ANSWER + "2";

        image1.texture = Resources.Load<Texture>(path1);
        image2.texture = Resources.Load<Texture>(path2);
    }

    public static void Analyze()
    {
        levelAlreadyPlayed = false;

        // Both strings are upper-cased before comparing, so letter case never makes an answer
        // wrong.
        if (ingameAnswer.ToUpper() == analAnswer.ToUpper())
        {
            wrong.gameObject.SetActive(false);

            // The increment reads through the clamping getter and writes through the setter, which
            // saves the new level and updates the label.
            QuestionNumber++;

            // Moving to level 20 logs the event "10-20".
            if (QuestionNumber % 10 == 0)
            {
                ByteFlurryUI.Instance.StartFlurryEvent((QuestionNumber - 10) + "-" + QuestionNumber);
            } 


            // LevelsCompleted is a space-separated list, such as "2 3 5". A failed TryParse leaves
            // lvl at 0, and QuestionNumber is at least 1, so an unparsable entry never matches.
            string[] previousLevels = LevelCreator_UGUI.LevelsCompleted.Split(' ');

            int lvl = 0;

            for (int i = 0; i < previousLevels.Length; i++)
            {
                int.TryParse(previousLevels[i], out lvl);

                if (lvl == QuestionNumber)
                {
                    levelAlreadyPlayed = true;
                    break;
                }
            }

            if (levelAlreadyPlayed)
            {

            }
            else
            {
                // A new level is appended only when it is not already listed. The first entry gets
                // no leading space.
                if (LevelCreator_UGUI.LevelsCompleted != string.Empty)
                {
                    LevelCreator_UGUI.LevelsCompleted += " " + QuestionNumber.ToString();
                }
                else
                {
                    LevelCreator_UGUI.LevelsCompleted += QuestionNumber.ToString();
                }
            }

            tweenerOBJ.LevelCompleteEffect();
        }
        else
        {
            TextBoxHandler.OnlyTextBoxes(TextBoxHandler.onlyTextBoxes);

            // The wrong sound and marker appear only when onlyTextBoxes is empty after the refresh
            // above. Otherwise the marker is hidden.
            if (TextBoxHandler.onlyTextBoxes.Count == 0)
            {
                LevelCreator_UGUI.soundManager.PlaySound("WrongAnswer");

                wrong.gameObject.SetActive(true);
            }
            else
            {
                wrong.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Walks TextGrid1 through TextGrid{totalRows} in child order. A Letter child adds its object
    /// name, a TextBox child adds a space, and other children are skipped. For example, children C,
    /// A and a TextBox give "CA ".
    /// </summary>
    public static void ReadAnswer()
    {
        ingameAnswer = string.Empty;

        for (int i = 1; i <= LevelCreator_UGUI.totalRows; i++)
        {
            GameObject textGrid_Analyze = GameObject.Find("TextGrid" + i.ToString());

            for (int j = 0; j < textGrid_Analyze.transform.childCount; j++)
            {
                if (textGrid_Analyze.transform.GetChild(j).tag == "Letter")
                {
                    ingameAnswer += textGrid_Analyze.transform.GetChild(j).name;
                }
                else if (textGrid_Analyze.transform.GetChild(j).tag == "TextBox")
                {
                    ingameAnswer += " ";
                }
            }
        }
    }
}
