using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Level-select grid state is kept in statics. DisplayGrid fills the gallery and Update tells
/// the buttons' Dragging which way the list moves.
/// </summary>
public class LevelGridDisplay : MonoBehaviour {

    public static int label = 1;
    public static int levelToPlay = 1;

    public static GameObject Panel;
    public static GameObject Table;
    public static List<GameObject> pooledObjs;
    public static int counter;
    public static int counter2;

    //handling drag direction
    public enum DragDirection
    {
        None,
        Up,
        Down
    }
    public static string highLightObj;
    public static DragDirection dragState;
    public static List<GameObject> interimListDown = new List<GameObject>();
    public static List<GameObject> interimListUp = new List<GameObject>();

    public static GameObject highLightGameObject;
    public static GameObject mask;
    public static float maxSize;
    public static float minSize;
    public static float gap;
    public static Vector3[] corners = new Vector3[4];
    static float lastTableY;

    void Awake()
    {
        Panel = GameObject.Find("ScrollView").gameObject;
        mask = GameObject.Find("Mask").gameObject;
        counter = 0;
        // counter2 starts at 4, which matches the four-back offset used for gap in ResetGrid.
        counter2 = 4;
    }

    /// <summary>
    /// Table and pooledObjs must be assigned first (DisplayGrid does), or Clear and the foreach
    /// throw.
    /// </summary>
    public static void ResetGrid()
    {
        int j = 1;
        pooledObjs.Clear();
        foreach (Transform child in Table.transform)
        {

            // Buttons are renumbered from 1 in child order, and each button's name matches its
            // label.
            child.FindChild("LevelNo").GetComponent<UnityEngine.UI.Text>().text = j.ToString();
            child.name = j.ToString();
            j += 1;
            pooledObjs.Add(child.gameObject);
        }

        minSize = 0;
        maxSize = Panel.GetComponent<RectTransform>().rect.height;
        // The gap is the vertical distance between the last button and the one four slots before
        // it, so at least five buttons are required.
        gap = System.Math.Abs(pooledObjs[pooledObjs.Count - 1].transform.position.y - pooledObjs[pooledObjs.Count - 5].transform.position.y);

    }

    void Update()
    {
        float tableY = Table.transform.position.y;
        dragState = tableY > lastTableY ? DragDirection.Up : tableY < lastTableY ? DragDirection.Down : DragDirection.None;
        lastTableY = tableY;
    }

    /// <summary>
    /// Fills LevelButtonGrid with rows of four buttons, one cell apart from the mask's top down to
    /// two rows past its bottom, so that Dragging has rows to wrap.
    /// </summary>
    public static void DisplayGrid()
    {
        Table = GameObject.Find("LevelButtonGrid");
        pooledObjs = new List<GameObject>();
        mask.GetComponent<RectTransform>().GetWorldCorners(corners);
        Rect cell = LevelCreator_UGUI.levelButton.GetComponent<RectTransform>().rect;
        int rows = (int)((corners[1].y - corners[0].y) / cell.height) + 2;
        for (int i = 0; i < rows * 4; i++)
        {
            GameObject button = Instantiate(LevelCreator_UGUI.levelButton) as GameObject;
            button.transform.SetParent(Table.transform, false);
            button.transform.position = new Vector3(corners[0].x + cell.width * (i % 4 + 0.5f), corners[1].y - cell.height * (i / 4 + 0.5f), 0);
        }
        lastTableY = Table.transform.position.y;
        ResetGrid();
    }

}
