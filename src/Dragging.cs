/*
 * Recycles the level buttons of a scrolling grid so a small pool of objects can show a long run of
 * level numbers. Each frame a button checks the shared drag direction in LevelGridDisplay. Once it
 * passes the cutoff it jumps to the far end of the pool, takes the next or previous level number
 * and joins a holding list. Batches of four, counted by the static counters, are then moved to the
 * end or front of pooledObjs.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Dragging : MonoBehaviour{

    public bool isHighLighted;

    /// <summary>
    /// When set, logs this button's y position once and clears itself.
    /// </summary>
    public bool flag;
    void Update()
    { 
        if (flag)
        {
            Debug.Log(this.gameObject.transform.position.y);
            flag = !flag;
        }

        if (LevelGridDisplay.dragState == LevelGridDisplay.DragDirection.Up)
        {
            // The upper cutoff is one unit above corners[1].y, and passing it sends the button to
            // the bottom.
            if (this.transform.position.y >= LevelGridDisplay.corners[1].y + 1.0f)
            {
                Vector3 pos = this.transform.position;
                // The last pooled object stays the same until the batch completes, so each button
                // in a batch gets the same y, one gap below it, forming one new row.
                pos.y = LevelGridDisplay.pooledObjs[LevelGridDisplay.pooledObjs.Count - 1].transform.position.y - LevelGridDisplay.gap;
                this.transform.position = pos;

                LevelGridDisplay.counter++;

                // Example: with the last pooled object named 12, counter 1 gives the label and
                // name 13, and counter 4 gives 16.
                this.gameObject.transform.FindChild("LevelNo").GetComponent<Text>().text = (Convert.ToInt32(LevelGridDisplay.pooledObjs[LevelGridDisplay.pooledObjs.Count - 1].name) + LevelGridDisplay.counter).ToString();

                LevelGridDisplay.interimListDown.Add(this.gameObject);

                this.name = (Convert.ToInt32(LevelGridDisplay.pooledObjs[LevelGridDisplay.pooledObjs.Count - 1].name) + LevelGridDisplay.counter).ToString();

                if (LevelGridDisplay.counter >= 4)
                {

                    foreach (GameObject item in LevelGridDisplay.interimListDown)
                    {
                        LevelGridDisplay.pooledObjs.Remove(item);
                        LevelGridDisplay.pooledObjs.Add(item);
                    }
                    LevelGridDisplay.counter = 0;
                    LevelGridDisplay.interimListDown.Clear();                
                }
            }
        }

        if (LevelGridDisplay.dragState == LevelGridDisplay.DragDirection.Down)
        {
            if (this.transform.position.y <= LevelGridDisplay.corners[3].y - 1.0f)
            {
                // Numbers count back from the first pooled object's name. If it is named 9, the
                // buttons get 5, 6, 7 and 8 as counter2 falls from 4 to 1. A batch whose first
                // number would be zero or below is not moved at all.
                if (Convert.ToInt32(LevelGridDisplay.pooledObjs[0].name) - LevelGridDisplay.counter2 <= 0)
                {
                    if (LevelGridDisplay.counter2 == 4)
                        return;
                    
                    this.gameObject.GetComponent<Image>().color = LevelCreator_UGUI.transparentColor;
                }
                else
                {
                    this.gameObject.GetComponent<Image>().color = LevelCreator_UGUI.OpaqueColor;
                }

                Vector3 pos = this.transform.position;
                pos.y = LevelGridDisplay.pooledObjs[0].transform.position.y +LevelGridDisplay.gap;
                this.transform.position = pos;

                LevelGridDisplay.interimListUp.Add(this.gameObject);

                this.name = (Convert.ToInt32(LevelGridDisplay.pooledObjs[0].name) - LevelGridDisplay.counter2).ToString();

                this.gameObject.transform.FindChild("LevelNo").GetComponent<Text>().text = (Convert.ToInt32(LevelGridDisplay.pooledObjs[0].name) - LevelGridDisplay.counter2).ToString();

                LevelGridDisplay.counter2--;

                if (LevelGridDisplay.counter2 <= 0)
                {
                    int i = 0;
                    // Inserting at 0, 1, 2 and 3 keeps the batch in arrival order ahead of the old
                    // first object.
                    foreach (GameObject item in LevelGridDisplay.interimListUp)
                    {
                        LevelGridDisplay.pooledObjs.Remove(item);
                        LevelGridDisplay.pooledObjs.Insert(i, item);
                        i++;
                    }
                    LevelGridDisplay.counter2 = 4;
                    LevelGridDisplay.interimListUp.Clear();
                }
            }
        }
    }
}
