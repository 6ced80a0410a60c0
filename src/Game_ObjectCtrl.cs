/*
 * A field object placed by Game_ObjectBorn. OBorn stores its id, type number and field position
 * and picks a sprite from the number and current area. Each frame Update follows the scroll,
 * destroys the object once it leaves the view window or its die countdown ends, blinks it during
 * the countdown and refreshes item sprites from Game_WarpJudge.itemf. Destroying clears its
 * Game_StageInit.fldobf slot unless the id is -1.
 */
using UnityEngine;

public class Game_ObjectCtrl : MonoBehaviour
{
    /// <summary>
    /// Slot in Game_StageInit.fldobf, or -1 for an object without one.
    /// </summary>
    private int obid;
    /// <summary>
    /// Type number, in the ranges Game_MyCtrl probes: below 24 warps, 24 to 33 items, 34 to 36
    /// shops, 37 and up talkers.
    /// </summary>
    private int obn;
    private float obx;
    private float oby;
    /// <summary>
    /// Frames until removal; 0 means no countdown.
    /// </summary>
    private int obdie;
    public Sprite[] Chr;

    private GameObject myOB;
    private SpriteRenderer obSR;
    private BoxCollider2D obBC;

    private Game_ObjectBorn obpOB;
    private BGParent mainBGP;
    private Game_WarpJudge bgWJ;
    private SoundManager soundM;

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3((obx - Game_FieldScrl.scrx) * 0.01f, (oby - Game_FieldScrl.scry) * 0.01f, 0);

        // Kept only while within [-288, 288) horizontally and [-192, 192) vertically of the scroll
        // position; an offset of exactly 288 already removes it.
        if (obx - Game_FieldScrl.scrx < -288 || 288 <= obx - Game_FieldScrl.scrx || oby - Game_FieldScrl.scry < -192 || 192 <= oby - Game_FieldScrl.scry) {
            DestroyObject();
        }

        // A countdown that reaches 0 removes the object; one started at 0 never runs.
        if (obdie > 0) {
            obdie--;
            if (obdie == 0) {
                DestroyObject();
            }
        }

        if (obdie > 0) {
            // Shows for 8 frames, hides for 8: obdie 56 gives 55 % 16 = 7, visible, while 63 gives
            // 14, hidden.
            obSR.enabled = ((obdie - 1) % 16) < 8;
        } else {
            obSR.enabled = true;
        }

        // Item sprites are rechecked every frame, so Chr[16] appears as soon as the item's flag
        // turns true.
        if (24 <= obn && obn < 34) {
            if (Game_WarpJudge.itemf[obn - 24] == true) {
                obSR.sprite = Chr[16];
            } else {
                obSR.sprite = Chr[4];
            }
        }
    }

    /// <summary>
    /// Acts as the initializer: Update uses obSR, which is set only here, so every object needs
    /// this call before its first Update.
    /// </summary>
    public void OBorn(int id, int num, float x, float y, int die) {
        myOB = GameObject.Find("My");

        obSR = GetComponent<SpriteRenderer>();
        obBC = GetComponent<BoxCollider2D>();
        obpOB = GameObject.Find("ObjectParent").GetComponent<Game_ObjectBorn>();
        mainBGP = GameObject.Find("BGParent_Main").GetComponent<BGParent>();
        bgWJ = GameObject.Find("BGParent_Main").GetComponent<Game_WarpJudge>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // Placed at once so the object never shows at the prefab's own position.
        transform.position = new Vector3((x - Game_FieldScrl.scrx) * 0.01f, (y - Game_FieldScrl.scry) * 0.01f, 0);

        obid = id;
        obn = num;
        obx = x;
        oby = y;
        obdie = die;

        // Warp numbers use Chr[0] to Chr[3]; the unlisted ones fall to Chr[0].
        if (num < 24) {
            switch (num) {
                case 0:
                case 2:
                case 4:
                case 11: obSR.sprite = Chr[1]; break;
                case 1:
                case 3:
                case 5:
                case 10:
                case 12:
                case 13:
                case 18: obSR.sprite = Chr[2]; break;
                case 14: obSR.sprite = Chr[3]; break;
                default: obSR.sprite = Chr[0]; break;
            }
        } else if (num < 34) {
            if (Game_WarpJudge.itemf[num - 24] == true) {
                obSR.sprite = Chr[16];
            } else {
                obSR.sprite = Chr[4];
            }
        } else if (num < 37) {
            obSR.sprite = Chr[6];
        } else {
            // Talkers' looks depend on the area; areas not listed keep the sprite the prefab
            // already had.
            switch (Game_WarpJudge.area) {
                case 1: obSR.sprite = Chr[8]; break;
                case 3:
                    // Number 46 is the one DieBossObjects targets.
                    if (num == 46) {
                        obSR.sprite = Chr[11];
                    } else {
                        obSR.sprite = Chr[10];
                    }
                    break;
                case 5: obSR.sprite = Chr[12]; break;
                case 6: obSR.sprite = Chr[13]; break;
                case 7: obSR.sprite = Chr[14]; break;
                case 8: obSR.sprite = Chr[15]; break;
                case 9:
                    switch(num) {
                        case 37: obSR.sprite = Chr[5]; break;
                        case 43:
                        case 44:
                        case 45: obSR.sprite = Chr[8]; break;
                        default: obSR.sprite = Chr[7]; break;
                    }
                    break;
                case 10:
                    switch (num) {
                        case 37: obSR.sprite = Chr[8]; break;
                        case 40:
                        case 42: obSR.sprite = Chr[9]; break;
                        default: obSR.sprite = Chr[7]; break;
                    }
                    break;
                case 11:
                    switch (num) {
                        case 37:
                        case 39: obSR.sprite = Chr[9]; break;
                        case 38:
                        case 44: obSR.sprite = Chr[7]; break;
                        case 40: obSR.sprite = Chr[6]; break;
                        default: obSR.sprite = Chr[8]; break;
                    }
                    break;
                case 12:
                    switch (num) {
                        case 37:
                        case 44: obSR.sprite = Chr[7]; break;
                        case 38:
                        case 40: obSR.sprite = Chr[8]; break;
                        case 39:
                        case 42: obSR.sprite = Chr[9]; break;
                        default: obSR.sprite = Chr[6]; break;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Read by Game_MyCtrl's probes and by DieBossObjects.
    /// </summary>
    public int GetNum() {
        return obn;
    }

    /// <summary>
    /// Setting 0 stops a running countdown.
    /// </summary>
    public void SetDie(int die) {
        obdie = die;
    }

    /// <summary>
    /// Clearing the flag marks the slot as no longer present on the field.
    /// </summary>
    public void DestroyObject() {
        if (obid != - 1) {
            Game_StageInit.fldobf[obid] = false;
        }
        Destroy(this.gameObject);
    }
}
