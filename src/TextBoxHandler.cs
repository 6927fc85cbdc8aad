using UnityEngine;
using System.Collections.Generic;

public class TextBoxHandler : MonoBehaviour {

    #region Variables	

    public static int pointerIndex;
    public static int analPointerIndex;
    public static int answerArrayIndex;
    public static string letterTohint = null;
	public static List<GameObject> onlyTextBoxes = new List<GameObject>();

    #endregion


    #region Main Method

    /// <summary>
    /// Refills the given list from scratch with every text grid's TextBox-tagged objects, row by
    /// row, in child order.
    /// </summary>
    public static void OnlyTextBoxes(List<GameObject> onlyTextBoxList)
    {
        onlyTextBoxList.Clear();

        // Rows are numbered from 1 and include totalRows, so with totalRows 3 it finds TextGrid1,
        // TextGrid2 and TextGrid3.
        for (int i = 1; i <= LevelCreator_UGUI.totalRows; i++)
        {
            GameObject textGrid = GameObject.Find("TextGrid" + i);

            for (int j = 0; j < textGrid.transform.childCount; j++)
            {
                // Only direct children are checked, so tagged grandchildren are not collected.
                if (textGrid.transform.GetChild(j).tag == "TextBox")
                    onlyTextBoxList.Add(textGrid.transform.GetChild(j).gameObject);

            }
        }
    }

    #endregion

}
