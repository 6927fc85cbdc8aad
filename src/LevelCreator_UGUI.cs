/*
 * Builds a word-puzzle screen out of object pools and keeps the player's progress, diamonds and ad
 * flag in PlayerPrefs. Awake finds the scene containers, fills hidden pools of text boxes, spaces,
 * letters and letter backgrounds, and reads the current answer through PrepareQuestion.
 * MakeAnswerGrid needs ResetLevel's counters and PrepareQuestion's words, and through
 * AlignTextBoxes it sets TotalLettersinGame, which GenerateLetters and GenerateLetterBG then read.
 * Every builder takes child 0 of a pool and moves it into a visible grid. ClearLetter and
 * ClearTextBox swap each object's name and tag and detach it, and then PoolLevel returns every
 * object tagged "ToPool" to its pool by that name.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LevelCreator_UGUI : MonoBehaviour {

    /// <summary>
    /// Pool parents: pooled objects wait under these inactive, and builders take them from child 0.
    /// </summary>
    private static GameObject backGroundTextBox;
    private static GameObject backGroundSpaces;
    public static GameObject backGroundLetters;
    /// <summary>
    /// inGameLetter is the visible letter grid "Letters(Grid)", which GenerateLetters fills and
    /// ClearLetter empties.
    /// </summary>
    public static GameObject inGameLetter;
    private static GameObject letterOBJ;

    public static SoundManager soundManager;
    private static int questionCount;
    private static string levelsCompleted;
    public int TotalTextBoxesinScene = 30;
    public int TotalSpacesinScene = 20;
    public int EachAlphabetinScene = 5;
    public static int levelPlayedPerSession = 0;
    private static int interstialCount;
    private static UnityEngine.UI.GridLayoutGroup textBox_Grid;
    private static string[] wordsInQuestion;
    /// <summary>
    /// Row state for MakeAnswerGrid: textGridRow is the 1-based number of the TextGrid being
    /// filled, and textBoxesinRow counts the boxes and spaces already in it. ResetLevel sets them
    /// back to 1 and 0.
    /// </summary>
    private static int textGridRow = 1;
    private static int textBoxesinRow = 0;
    /// <summary>
    /// MakeAnswerGrid checks this width only for the second and later words, so a single-word
    /// answer or a long first word can run past it.
    /// </summary>
    private static int maxBoxesinRow = 9;
    private static GameObject LetterBG;
    private static GameObject LetterBGGrid;
    private static GameObject BackgroundLetterBG;
    public static GameObject levelText;
    public static GameObject diamondText;
    public static GoogleMobileAdBanner Adbanner;
    private static GameObject LevelButtonGrid;
    public static GameObject levelButton;
    private static bool isAdsRemoved;
    public static int diamondsToReward = 5;
    /// <summary>
    /// DiamondsWithPlayer stores this balance the first time it finds no "Diamonds" key.
    /// </summary>
    public static int StartUpDiamonds = 500;
    private static int diamondsWithPlayer;
    private static Sprite[] alphabetsSprites;

    /// <summary>
    /// Each persisted property reads its PlayerPrefs key on every get and writes the default back
    /// when the key is missing, so the key exists after the first read.
    /// </summary>
    public static int QuestionCount
    {
        get
        {
            if (PlayerPrefs.HasKey("QuestionCount"))
            {
                questionCount = PlayerPrefs.GetInt("QuestionCount");
            }
            else
            {
                questionCount = 0;
                PlayerPrefs.SetInt("QuestionCount", questionCount);
            }

            return questionCount;
        }
        set
        {
            questionCount = value;
            PlayerPrefs.SetInt("QuestionCount", questionCount);
        }
    }

    public static string LevelsCompleted
    {
        get
        {
            if (PlayerPrefs.HasKey("LevelsCompleted"))
            {
                levelsCompleted = PlayerPrefs.GetString("LevelsCompleted");
            }
            else
            {
                levelsCompleted = string.Empty;
                PlayerPrefs.SetString("LevelsCompleted", levelsCompleted);
            }

            return levelsCompleted;
        }
        set
        {
            levelsCompleted = value;
            PlayerPrefs.SetString("LevelsCompleted", levelsCompleted);
        }
    }

    public static int InterstialCount
    {
        get
        {
            if (PlayerPrefs.HasKey("InterstialCount"))
            {
                interstialCount = PlayerPrefs.GetInt("InterstialCount");
            }
            else
            {
                interstialCount = 0;
                PlayerPrefs.SetInt("InterstialCount", interstialCount);
            }

            return interstialCount;
        }
        set
        {
            interstialCount = value;
            PlayerPrefs.SetInt("InterstialCount", interstialCount);
        }
    }

    public static bool IsAdsRemoved
    {
        get
        {
            if(PlayerPrefs.HasKey("AdRemove"))
            {
                // Stored as an int: 0 reads as false and any other value as true.
                isAdsRemoved = PlayerPrefs.GetInt("AdRemove") == 0 ? false : true;
            }
            else
            {
                isAdsRemoved = false;
                PlayerPrefs.SetInt("AdRemove", isAdsRemoved ? 1 : 0);
            }

            return isAdsRemoved;
        }
        set
        {
            isAdsRemoved = value;
            PlayerPrefs.SetInt("AdRemove", isAdsRemoved ? 1 : 0);
        }
    }

    /// <summary>
    /// The setter also writes the new balance into diamondText, so setting it before Awake has
    /// found DiamondText throws a NullReferenceException.
    /// </summary>
    public static int DiamondsWithPlayer
    {
        get
        {
            if(PlayerPrefs.HasKey("Diamonds"))
            {
                diamondsWithPlayer = PlayerPrefs.GetInt("Diamonds");
            }
            else
            {
                diamondsWithPlayer = StartUpDiamonds;
                PlayerPrefs.SetInt("Diamonds", diamondsWithPlayer);
            }

            return diamondsWithPlayer;
        }
        set
        {
            diamondsWithPlayer = value;
            PlayerPrefs.SetInt("Diamonds", diamondsWithPlayer);
            diamondText.GetComponent<UnityEngine.UI.Text>().text = diamondsWithPlayer.ToString();
        }
    }

    /// <summary>
    /// Scene lookups and Resources loads come first because the pool builders and PrepareQuestion
    /// read these statics. GameObject.Find only returns active objects, so each named object must
    /// be active in the scene.
    /// </summary>
    private void Awake()
    {
        SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
        inGameLetter = GameObject.Find("Letters(Grid)").gameObject;
        backGroundTextBox = GameObject.Find("BGTextBoxes").gameObject;
        backGroundSpaces = GameObject.Find("BGSpaces").gameObject;
        backGroundLetters = GameObject.Find("BGLetters").gameObject;
        
        LetterBG = Resources.Load("LetterBG", typeof(GameObject)) as GameObject;        
        BackgroundLetterBG = GameObject.Find("BGLetterBG");
        LetterBGGrid = GameObject.Find("LettersBackground(Grid)");
        letterOBJ = Resources.Load("Letters/LetterPrefab", typeof(GameObject)) as GameObject;
        alphabetsSprites = Resources.LoadAll<Sprite>("Sprites/Alphabets");
        levelText = GameObject.Find("LevelText");
        diamondText = GameObject.Find("DiamondText");
        tweenerOBJ = GameObject.Find("Tweener").GetComponent<TweenerClass>();
        LevelButtonGrid = GameObject.Find("LevelButtonGrid");
        levelButton = Resources.Load("LevelButton") as GameObject;
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
       
        // Both colors start as opaque white. Only alpha changes here, which gives one fully
        // transparent white and one fully opaque white.
        transparentColor.a = 0f;
        OpaqueColor.a = 1f;

        // The pools are filled before any level is built. BGLetter needs alphabetsSprites and
        // letterOBJ, which are loaded above.
        BGTextBoxFunc(TotalTextBoxesinScene);
        BGSpaces(TotalSpacesinScene);
        BGLetter(EachAlphabetinScene);
        BGLetterBackground(TotalLetterBGinScene);
        PrepareQuestion();
        GenerateGalleryButtons();

        // On a first run, reading DiamondsWithPlayer here creates the "Diamonds" key with
        // StartUpDiamonds.
        diamondText.GetComponent<UnityEngine.UI.Text>().text = DiamondsWithPlayer.ToString();
        levelText.GetComponent<UnityEngine.UI.Text>().text = AnalyzeInitialize.QuestionNumber.ToString();
    }

    /// <summary>
    /// Start runs after the Awake calls of the scene's objects, so these service initializations
    /// follow the pool and question setup.
    /// </summary>
    private void Start()
    {
        PurchaseController.Instance.Initialize();

        AdsManager.Instance.Initialize();

        SA_Singleton<SPFacebook>.instance.Init();
    }

    /// <summary>
    /// DisplayGrid instantiates levelButton, so levelButton must already be loaded, as Awake does
    /// before this call.
    /// </summary>
    void GenerateGalleryButtons()
    {
        LevelGridDisplay.DisplayGrid();
    }
    /// <summary>
    /// This funtion pools the Required numbers of text boxes to the Scene Under Background Textboxes 
    /// </summary>
    /// <param name="number"> The required number of textboxes</param>
    static void BGTextBoxFunc(int number)
    {
        // The loop runs from 0 to number inclusive, so number + 1 boxes are made (31 for the
        // default 30).
        for (int j = 0; j <= number; j++)
        {
            GameObject textBox = Instantiate(Resources.Load("textbox_UGUI", typeof(GameObject))) as GameObject;
            textBox.layer = LayerMask.NameToLayer("Background");
            textBox.transform.SetParent(backGroundTextBox.transform, false);
        }
        // This resets every child of the pool, new or already present, and deactivates it so it
        // stays hidden until a builder takes it.
        for (int j = 0; j < backGroundTextBox.transform.childCount; j++)
        {
            GameObject child = backGroundTextBox.transform.GetChild(j).gameObject;
            child.transform.localScale = Vector3.one;
            child.transform.localPosition = Vector3.zero;
            child.transform.localRotation = Quaternion.identity;
            child.gameObject.SetActive(false);
        }
    }

    static void BGLetterBackground(int number)
    {
        // Exactly number backgrounds are made. GenerateLetterBG takes TotalLettersinGame of them
        // per level, which is at most 28 after AlignTextBoxes.
        for (int j = 0; j < number; j++ )
        {
            GameObject g = Instantiate(LetterBG) as GameObject;
            g.layer = LayerMask.NameToLayer("Background");
            g.transform.SetParent(BackgroundLetterBG.transform, false);
        }
        for (int j = 0; j < BackgroundLetterBG.transform.childCount; j++)
        {
            GameObject child = BackgroundLetterBG.transform.GetChild(j).gameObject;
            child.transform.localScale = Vector3.one;
            child.transform.localPosition = Vector3.zero;
            child.transform.localRotation = Quaternion.identity;
            child.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// This function pools the required number of Letter objects to the Background letters
    /// </summary>
    /// <param name="number">The required number of letters </param>
    static void BGLetter(int number)
    {
        // Makes number copies of every sprite in Sprites/Alphabets, each named after its sprite,
        // so GenerateLetters can find a letter by name. A set of n sprites gives 5n letters at the
        // default.
        for (int j = 0; j < number; j++)
        {
            for (int i = 0; i < alphabetsSprites.Length; i++)
            {
                GameObject letter = Instantiate(letterOBJ) as GameObject;
                letter.GetComponent<Image>().sprite = alphabetsSprites[i];
                letter.layer = LayerMask.NameToLayer("Background");
                letter.name = alphabetsSprites[i].name;
                letter.transform.SetParent(backGroundLetters.transform, false);
            }
        }

        for (int j = 0; j < backGroundLetters.transform.childCount; j++)
        {
            GameObject child = backGroundLetters.transform.GetChild(j).gameObject;
            child.transform.localScale = Vector3.one;
            child.transform.localPosition = Vector3.zero;
            child.transform.localRotation = Quaternion.identity;
            child.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// This function pools the required number of Spaces to the Background spaces.
    /// </summary>
    /// <param name="number"> The required number of spaces</param>
    static void BGSpaces(int number)
    {
        // As with the text boxes, counting 0 to number inclusive gives number + 1 spaces.
        for (int i = 0; i <= number; i++)
        {
            GameObject space = Instantiate(Resources.Load("space_UGUI", typeof(GameObject))) as GameObject;
            space.layer = LayerMask.NameToLayer("Background");
            space.transform.SetParent(backGroundSpaces.transform, false);
        }
        for (int j = 0; j < backGroundSpaces.transform.childCount; j++)
        {
            GameObject child = backGroundSpaces.transform.GetChild(j).gameObject;
            child.transform.localScale = Vector3.one;
            child.transform.localPosition = Vector3.zero;
            child.transform.localRotation = Quaternion.identity;
            child.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Resets the question site and performs neccessary intializations
    /// </summary>
    public static void ResetLevel()
    {
        // Without this reset, the next answer's boxes would continue the previous answer's rows
        // and box names, because MakeAnswerGrid and GenerateTextBoxes build on these counters.
        boxIndex = 0;
        textBoxesinRow = 0;
        textGridRow = 1;
        totalRows = 1;
        HintHandler.RemoveCount = 0;
        // The hint buttons are looked up by name on each call, so objects named RemoveLetter and
        // RevealLetter must be active.
        GameObject.Find("RemoveLetter").GetComponent<UnityEngine.UI.Button>().interactable = true;
        GameObject.Find("RevealLetter").GetComponent<UnityEngine.UI.Button>().interactable = true ;
        HintHandler.RevealCount = 0;
        HintHandler.lettersEliminated = 0;
        HintHandler.letterOBJToHint = null;
    }
    /// <summary>
    /// This function pools the neccessary objects that are reapeated from the question site
    /// </summary>
    public static void PoolLevel()
    {
        // Each object is routed by the name that ClearLetter or ClearTextBox copied from its tag.
        // That name is copied back into the tag, which restores the tag.
        GameObject[] objectsToPool = GameObject.FindGameObjectsWithTag("ToPool");
        for (int i = 0; i < objectsToPool.Length; i++)
        {
            GameObject g = objectsToPool[i].gameObject;
            if (g.name == "TextBox")
            {
                g.tag = g.name;
                g.transform.SetParent(backGroundTextBox.transform);
            }
            else if (g.name == "Letter")
            {
                g.tag = g.name;
                // Letters get their sprite name back because GenerateLetters looks letters up by
                // that name. Listeners are removed because GenerateLetters adds a new TweenLetter
                // listener each time a letter is used.
                g.name = g.GetComponent<Image>().sprite.name;
                g.GetComponent<LetterHandler>().recycled = true;
                g.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                g.transform.SetParent(backGroundLetters.transform);
            }
            else if (g.name == "TextSpace")
            {
                g.tag = g.name;
                g.transform.SetParent(backGroundSpaces.transform);
            }
            else if (g.name == "LetterBG")
            {
                g.tag = g.name; 
                g.transform.SetParent(BackgroundLetterBG.transform);
            }
            // An object with any other name is still deactivated and reset here, but it keeps its
            // current parent.
            g.SetActive(false);
            g.transform.localRotation = Quaternion.identity;
        }
    }


   
    /// <summary>
    /// This function pools the Letter objects that are repeated from the Tool Bar (Containing UIGrid)
    /// </summary>
    public static void ClearLetter()
    {
        // The swap marks each tile for PoolLevel: the tag moves into the name and the tag becomes
        // "ToPool".
        for (int i = 0; i < inGameLetter.transform.childCount; i++)
        {
            GameObject g = inGameLetter.transform.GetChild(i).gameObject;
            g.name = g.tag;
            g.tag = "ToPool";
        }
        // DetachChildren leaves the tiles at the scene root, and PoolLevel must run afterwards to
        // put them back under their pools.
        inGameLetter.transform.DetachChildren();

        for (int i = 0; i < LetterBGGrid.transform.childCount; i++)
        {
            GameObject g = LetterBGGrid.transform.GetChild(i).gameObject;
            g.name = g.tag;
            g.tag = "ToPool";
        }
        LetterBGGrid.transform.DetachChildren();

    }
    /// <summary>
    /// This function pools the Textbox Objects that are repeated from the Question Site
    /// </summary>
    public static void ClearTextBox()
    {
        // Rows 1 to totalRows are visited, the count MakeAnswerGrid left. Spaces carry the tag
        // "TextSpace", so that becomes their name and PoolLevel sends them to the space pool.
        if (textGridRow != 0)
        {
            for (int k = 1; k <= totalRows; k++)
            {
                GameObject textGrid = GameObject.Find("TextGrid" + k.ToString());
                for (int j = 0; j < textGrid.transform.childCount; j++)
                {
                    GameObject g = textGrid.transform.GetChild(j).gameObject;
                    g.name = g.tag;
                    g.tag = "ToPool";
                }
                textGrid.transform.DetachChildren();

            }
        }
    }
    /// <summary>
    /// This function prepares the question for the question site and reads the questions from the text file.
    /// </summary>
    public static void PrepareQuestion()
    {  
        // Splitting on both '\r' and '\n' with empty entries removed means Windows line endings
        // and blank lines add no questions.
        char[] lineSeparators = { '\r', '\n' };
        // answersFile is static, so a mode other than these three keeps the last asset loaded.
        if (gameMode == GameModeList.mode1)
        {

            answersFile = Resources.Load("Mode1Answers") as TextAsset;
        }
        else if (gameMode == GameModeList.mode2)
        {
            answersFile = Resources.Load("Mode2Answers") as TextAsset;
        }
        else if (gameMode == GameModeList.moviemode)
        {
            answersFile = Resources.Load("MovieModeAnswers") as TextAsset;
        }

        // QuestionNumber counts from 1: question 1 reads questions[0]. One above the line count
        // means every answer is solved, and there is none to read.
        questions = answersFile.text.Split(lineSeparators, System.StringSplitOptions.RemoveEmptyEntries);
        if (AnalyzeInitialize.QuestionNumber - 1 == questions.Length)
        {
            // Returning here leaves ANSWER and wordsInQuestion as an earlier call set them;
            // wordsInQuestion is null if no earlier call did.
            return;
        }
        AnalyzeInitialize.ANSWER = questions[AnalyzeInitialize.QuestionNumber - 1];
        AnalyzeInitialize.analAnswer = string.Empty;
        // analAnswer is the answer with every space removed, for example "RED CAR" becomes
        // "REDCAR".
        AnalyzeInitialize.analAnswer = AnalyzeInitialize.ANSWER.Replace(" ", string.Empty);
        char[] wordSeparators = { ' ' };


     
        // Empty entries are not removed, so two adjacent spaces produce an empty word.
        wordsInQuestion = AnalyzeInitialize.ANSWER.Split(wordSeparators);
        TextBoxHandler.OnlyTextBoxes(TextBoxHandler.onlyTextBoxes);

        // Logs each line that has a duplicate, once for every other line equal to it. A line
        // present twice is printed twice in total, and one present three times is printed six
        // times.
        for (int i = 0; i < questions.Length; i++)
        {
            for (int j = 0; j < questions.Length; j++)
            {
                if ((questions[i] == questions[j]) && i != j)
                {
                    print(questions[i]);
                }
            }
        }
    }
    /// <summary>
    /// This funtion performs the neccessary work to make a proper question site depending on the words and letters
    /// the question may have.
    /// </summary>
    public static void MakeAnswerGrid()
    {
        // A single word gets one box per character in the current row and is never wrapped.
        if (wordsInQuestion.Length == 1)
        {
            for (int i = 0; i < wordsInQuestion[0].Length; i++)
            {
                GenerateTextBoxes(GameObject.Find("TextGrid" + textGridRow.ToString()));
            }
        }
        else if (wordsInQuestion.Length > 1)
        {
            for (int i = 0; i < wordsInQuestion.Length; i++)
            {
                // The first word goes on the current row with no leading space.
                if (i == 0)
                {
                    for (int k = 0; k < wordsInQuestion[i].Length; k++)
                    {
                        GenerateTextBoxes(GameObject.Find("TextGrid" + textGridRow.ToString()));
                    }
                }
                else if (i > 0)
                {
                    // The next word stays on the current row only if the space plus the word fit
                    // within maxBoxesinRow (9). For example, with 5 boxes used, a word of up to 3
                    // letters fits, since 9 - 5 - 1 = 3. A longer word starts the next row without
                    // a leading space, and the box counter starts again for that row.
                    if (wordsInQuestion[i].Length <= (maxBoxesinRow - textBoxesinRow - 1))
                    {
                        if (textBoxesinRow < maxBoxesinRow)
                        {
                            // The space is placed at sibling index boxIndex + 1 and counts toward
                            // textBoxesinRow just like a box.
                            GenerateSpace(GameObject.Find("TextGrid" + textGridRow.ToString()), (boxIndex + 1), 1);
                        }

                        for (int k = 0; k < wordsInQuestion[i].Length; k++)
                        {
                            GenerateTextBoxes(GameObject.Find("TextGrid" + textGridRow.ToString()));
                        }
                    }
                    else
                    {
                        textGridRow += 1;
                        textBoxesinRow = 0;
                        for (int k = 0; k < wordsInQuestion[i].Length; k++)
                        {
                            GenerateTextBoxes(GameObject.Find("TextGrid" + textGridRow.ToString()));
                        }

                    }
                }
            }
        }
        // totalRows records the last row used. AlignTextBoxes, VerticalAlign and ClearTextBox all
        // read it.
        totalRows = textGridRow;
        AlignTextBoxes();

    }
    /// <summary>
    /// This function spawns the textboxes depending on the parent grid and Box index defined by the program
    /// </summary>
    /// <param name="parent">The Parent IGrid to spawn the Text boxes in</param>
    static void GenerateTextBoxes(GameObject parent)
    {
        // The row is looked up again among objects tagged "Textgrid" by parent's name. If none
        // matches, g stays null and the SetParent below throws.
        GameObject[] gridListPooled = GameObject.FindGameObjectsWithTag("Textgrid");
        GameObject g = null;
        for (int i = 0; i < gridListPooled.Length; i++)
        {
            if (gridListPooled[i].name == parent.name)
            {
                g = gridListPooled[i];
                break;
            }
        }
        // Reparenting the box moves the next unused box to index 0, so each call takes a fresh
        // one. The pool must still hold a box, or GetChild throws.
        GameObject textBox = backGroundTextBox.transform.GetChild(0).gameObject;
        textBox.gameObject.SetActive(true);
        // Scale zero keeps the box invisible until it is scaled up.
        textBox.transform.localScale = Vector3.zero;
        textBox.GetComponent<UnityEngine.UI.Image>().color = OpaqueColor;
        textBox.GetComponent<UnityEngine.UI.Image>().enabled = true;
        // Boxes are named by boxIndex, which keeps counting across rows, so the third box of an
        // answer is named "2" on whatever row it lands.
        textBox.name = boxIndex.ToString();
        textBox.transform.localRotation = Quaternion.identity;
        textBox.transform.localPosition = Vector3.zero;
        textBox.transform.SetParent(g.transform, false);
        textBoxesinRow++;
        boxIndex += 1;
        totalTextBoxesinAnswer += 1;
    }
    /// <summary>
    /// This function generates a space with an inputed index number
    /// </summary>
    /// <param name="parent">The Parent Grid in which the space will be spawned</param>
    /// <param name="index"> The Index in which the space will be instantiated</param>
    public static void GenerateSpace(UnityEngine.GameObject parent, int index, int numSpaces)
    {
        // Each space comes from child 0 of the space pool and is tagged "TextSpace", so
        // ClearTextBox and PoolLevel return it to that pool.
        for (int i = 0; i < numSpaces; i++)
        {
            GameObject space = backGroundSpaces.transform.GetChild(0).gameObject;
            space.gameObject.SetActive(true);
            space.name = "space";
            space.tag = "TextSpace";
            space.transform.SetParent(parent.transform,false);
            space.transform.SetSiblingIndex(index);
            textBoxesinRow += 1; ;
        }
    }
    /// <summary>
    /// This function spawns the Letter objects which are defined by pooling each letter under the Foreground Letters.
    /// This funtion also provides extra letters for the Tool Bar(Grid) after accounting for the letters in the question.
    /// </summary>
    public static void GenerateLetters()
    {
        // This needs wordsInQuestion from PrepareQuestion and TotalLettersinGame from
        // AlignTextBoxes.
        char[] answer = null;

        for (int i = 0; i < wordsInQuestion.Length; i++)
        {
            answer = wordsInQuestion[i].ToCharArray();

            for (int k = 0; k < answer.Length; k++)
            {
                // FindChild returns the first pooled child named after the uppercase character.
                // Moving it to inGameLetter makes the next lookup of the same character find
                // another copy, so every character needs an unused copy left in the pool.
                GameObject letterObject = backGroundLetters.transform.FindChild((answer[k]).ToString().ToUpper()).gameObject;
                letterObject.gameObject.SetActive(true);
                letterObject.GetComponent<LetterHandler>().inSet = true;
                letterObject.GetComponent<LetterHandler>().inWord = false;
                letterObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
                letterObject.GetComponent<UnityEngine.UI.Image>().color = transparentColor;
                letterObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
                // The lambda captures this iteration's letterObject, so each button tweens its own
                // tile.
                letterObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(
                   () => letterObject.GetComponent<LetterHandler>().TweenLetter(false));
                letterObject.tag = "Letter";
                // Child 0 is named "AnswerLetter" here and "OtherLetter" for decoys, which tells
                // answer tiles apart from decoys.
                letterObject.transform.GetChild(0).name = "AnswerLetter";
                letterObject.transform.SetParent(inGameLetter.transform, false);
                letterObject.transform.localScale = Vector3.zero;
            }
        }
        // answerLetterCount is the number of tiles taken by the answer. The rest of the
        // TotalLettersinGame slots are filled with random decoys. If answerLetterCount is larger
        // than that total, no decoys are added.
        int answerLetterCount = inGameLetter.transform.childCount;
        for (int i = 0; i < (TotalLettersinGame - answerLetterCount); i++)
        {
            GameObject letterObject = null;
            // Random.Range(2, 6) is evaluated again on each pass, and its int maximum is
            // exclusive. Only the last pick is kept: a random child of the remaining pool, so a
            // decoy can repeat a letter of the answer.
            for (int k = 0; k < Random.Range(2, 6); k++)
            {
                letterObject = backGroundLetters.transform.GetChild(Random.Range(0, backGroundLetters.transform.childCount)).gameObject;
            }
            letterObject.gameObject.SetActive(true);
            letterObject.GetComponent<LetterHandler>().inSet = true;
            letterObject.GetComponent<LetterHandler>().inWord = false;
            letterObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
            letterObject.transform.localScale = Vector3.zero;
            letterObject.GetComponent<UnityEngine.UI.Image>().color = transparentColor;
            letterObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
            letterObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(
                () => letterObject.GetComponent<LetterHandler>().TweenLetter(false));
            letterObject.tag = "Letter";
            letterObject.transform.GetChild(0).name = "OtherLetter";
            letterObject.transform.SetParent(inGameLetter.transform, false);

        }
        // Only the first answerLetterCount children are moved, 5 to 9 times, each to a random
        // index below TotalLettersinGame. That index must not go past the child count.
        for (int z = 0; z < Random.Range(5, 10); z++)
        {
            for (int i = 0; i < answerLetterCount; i++)
            {
                // With 14 tiles the index is drawn from 0 to 13, since the int maximum is
                // exclusive.
                int siblingIndex = Random.Range(0, TotalLettersinGame);
                inGameLetter.transform.GetChild(i).SetSiblingIndex(siblingIndex);
            }
        }
    }

    /// <summary>
    /// Moves TotalLettersinGame backgrounds, one per letter tile, from the pool into LetterBGGrid,
    /// taking child 0 each time.
    /// </summary>
    public static void GenerateLetterBG()
    {
        for (int i = 0; i < TotalLettersinGame; i++)
        {
            GameObject g = BackgroundLetterBG.transform.GetChild(0).gameObject;
            g.gameObject.SetActive(true);
            g.tag = "LetterBG";
            g.transform.localPosition = Vector3.zero;
            g.transform.localScale = Vector3.zero;
            g.transform.localRotation = Quaternion.identity;
            g.transform.SetParent(LetterBGGrid.transform); 
        }
    }

    /// <summary>
    /// This function keeps the textbox at the betweeen the center of the question site.
    /// </summary>
    public static void AlignTextBoxes()
    {
        // totalRows picks the height of TextGrid1, the height of both letter grids and
        // TotalLettersinGame: 1 row gives 14 tiles, 2 rows give 21, and 3 or 4 rows give 28.
        GameObject obj = GameObject.Find("TextGrid1");
        switch (totalRows)
        {
            case 1:
                obj.transform.localPosition = new Vector3(0, 80f, obj.transform.localPosition.z);
                inGameLetter.transform.localPosition = new Vector3(inGameLetter.transform.localPosition.x, -400f, inGameLetter.transform.localPosition.z);
                // The background grid copies inGameLetter's x and z, so both grids end up at one
                // position.
                LetterBGGrid.transform.localPosition = new Vector3(inGameLetter.transform.localPosition.x, -400f, inGameLetter.transform.localPosition.z);
                TotalLettersinGame = 14;
                break;
            case 2:
                obj.transform.localPosition = new Vector3(0, 110f, obj.transform.localPosition.z);
                inGameLetter.transform.localPosition = new Vector3(inGameLetter.transform.localPosition.x, -400f, inGameLetter.transform.localPosition.z);
                LetterBGGrid.transform.localPosition = new Vector3(inGameLetter.transform.localPosition.x, -400f, inGameLetter.transform.localPosition.z);
                TotalLettersinGame = 21;
                break;
            case 3:
                obj.transform.localPosition = new Vector3(0, 150f, obj.transform.localPosition.z);
                inGameLetter.transform.localPosition = new Vector3(inGameLetter.transform.localPosition.x, -340f, inGameLetter.transform.localPosition.z);
                LetterBGGrid.transform.localPosition = new Vector3(inGameLetter.transform.localPosition.x, -340f, inGameLetter.transform.localPosition.z);
                TotalLettersinGame = 28;
                break;
            case 4:
                obj.transform.localPosition = new Vector3(0, 235f, obj.transform.localPosition.z);
                inGameLetter.transform.localPosition = new Vector3(inGameLetter.transform.localPosition.x, -340f, inGameLetter.transform.localPosition.z);
                LetterBGGrid.transform.localPosition = new Vector3(inGameLetter.transform.localPosition.x, -340f, inGameLetter.transform.localPosition.z);
                TotalLettersinGame = 28;
                break;
            // Any other row count, 0 or above 4, leaves the positions and TotalLettersinGame as
            // they were.
            default:
                break;
        }
        // VerticalAlign runs after TextGrid1 is placed, because every later row is placed relative
        // to the row above it.
        VerticalAlign();   
    }
    /// <summary>
    /// This functions makes sure no two boxes are overlapped and keeps a gap between  the boxes in the Vertical direction.
    /// </summary>
    static void VerticalAlign()
    {
        // Pass i moves every later row to one cell height of row i plus 20 below row i. Later
        // passes overwrite earlier ones, so each row ends just below the row before it. With
        // TextGrid1 at y 110 and a cell height of 100, TextGrid2 lands at y -10.
        for (int i = 1; i < totalRows; i++)
        {
            GameObject obj = GameObject.Find("TextGrid" + i.ToString());

            for (int j = i + 1; j <= textGridRow; j++)
            {

                GameObject textBoxGrid = GameObject.Find("TextGrid" + j.ToString());
                textBoxGrid.transform.localPosition = new Vector3(obj.transform.localPosition.x, 
                    obj.transform.localPosition.y - (obj.GetComponent<GridLayoutGroup>().cellSize.y + 20f), obj.transform.localPosition.z);
            }
        }

    }
    /// <summary>
    /// Sets the colors of some objects back to their actual colors and alpha values according to their
    /// current alpha values
    /// </summary>
    public static void ColorRestore()
    {
        // TextGrid1 to TextGrid4 must all be active, because a row that GameObject.Find misses
        // leaves textGrid null.
        for (int i = 1; i < 5; i++)
        {
            GameObject textGrid = GameObject.Find("TextGrid" + i.ToString());
            if (textGrid.transform.childCount != 0)
            {
                for (int j = 0; j < textGrid.transform.childCount; j++)
                {
                    GameObject obj = textGrid.transform.GetChild(j).gameObject;
                    if (obj.tag == "Letter" || obj.tag == "TextBox")
                    {
                        obj.GetComponent<UnityEngine.UI.Image>().color = OpaqueColor;
                    }
                }
            }
        }
    }
    // Gamemodes
    public enum GameModeList { mode1, mode2, moviemode }

    /// <summary>
    /// All non-empty lines of the chosen answers file; QuestionNumber 1 maps to index 0.
    /// </summary>
    public static string[] questions;
    public static GameModeList gameMode;
    /// <summary>
    /// Number of letter tiles per level. It starts at 28, and AlignTextBoxes sets it from the row
    /// count.
    /// </summary>
    public static int TotalLettersinGame = 28;
    public static int totalTextBoxesinAnswer = 0;
    public static int totalRows = 0;
    public static int TotalLetterBGinScene = 50;
    /// <summary>
    /// Names each text box and gives each space its sibling index. ResetLevel sets it back to 0.
    /// </summary>
    public static int boxIndex = 0;
    public static TextAsset answersFile;
    /// <summary>
    /// Both colors start white. Awake sets transparentColor's alpha to 0 and OpaqueColor's alpha to
    /// 1.
    /// </summary>
    public static Color transparentColor = Color.white;
    public static Color OpaqueColor = Color.white;
    public static TweenerClass tweenerOBJ;

    public GameObject[] MenuItems;
    
}
