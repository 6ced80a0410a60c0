/*
 * Drives the player on a grid of 24-unit tiles and draws it each frame. While Game_WarpJudge.gamef
 * is 0, activew is -1 and no step is under way, the first held direction button turns the player
 * and probes the next tile. An object there either starts a step (numbers below 24) or opens an
 * item, shop or normal talk, and an empty tile starts a step only if fldhit marks it 0. A step
 * moves 2 units a frame for 12 frames; on arrival a warp object loads a new map through
 * Game_StageInit.MapInit, and otherwise a random battle may start. Position and facing live in
 * static fields that Game_StageInit rewrites when a map loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_MyCtrl : MonoBehaviour
{
    /// <summary>
    /// Static so other classes can read and change these values without a reference to this
    /// component.
    /// </summary>
    public static int mylevel;
    public static int mylife;
    public static int mylifem;
    public static int mymagic;
    public static int mymagicm;
    public static int myatkp;
    public static int mydfnp;
    public static int myexp;
    public static int myexpn;

    /// <summary>
    /// Facing: 0 is down (myy falls), 1 up, 2 left, 3 right; it picks both the step direction and
    /// the sprite.
    /// </summary>
    public static int myh;
    /// <summary>
    /// Field position in units, with y growing upward; the tile is (FloorToInt(myx / 24),
    /// FloorToInt(myy / 24)) with row 0 at the bottom, and MapInit puts the player on a tile
    /// centre, e.g. column 1 gives myx 36.
    /// </summary>
    public static float myx;
    public static float myy;
    /// <summary>
    /// Frames left in the current step; 12 frames of 2 units cover exactly one 24-unit tile, and
    /// new input is read only when this is 0.
    /// </summary>
    public static float mywalkc;
    public static int[] mywpn = new int[2];



    /// <summary>
    /// Frame counter cycling 0 to 47 that times the two animation phases.
    /// </summary>
    private int anit;
    private Collider2D col;
    /// <summary>
    /// Layers of the object colliders probed with OverlapPoint.
    /// </summary>
    public LayerMask obLM;

    /// <summary>
    /// Player sprites: 0 for facing down, 1 for up, 2 and 3 the two side frames.
    /// </summary>
    public Sprite[] Chr;

    private SpriteRenderer mySR;

    private Game_ObjectBorn obpOB;
    private Game_BattleMain bfBM;
    private Game_WarpJudge bgWJ;
    private SoundManager soundM;

    // Start is called before the first frame update
    void Start()
    {
        // Collaborators are found by scene object name, so those objects must exist when Start
        // runs; Find returns null otherwise and GetComponent then throws.
        mySR = GetComponent<SpriteRenderer>();
        obpOB = GameObject.Find("ObjectParent").GetComponent<Game_ObjectBorn>();
        bfBM = GameObject.Find("Battle_Fade").GetComponent<Game_BattleMain>();
        bgWJ = GameObject.Find("BGParent_Main").GetComponent<Game_WarpJudge>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // j picks the battle group and l holds the number of a probed object.
        int j = 0, l;

        // Outside this state no input or movement happens, but the sprite is still placed and
        // animated below.
        if (Game_WarpJudge.gamef == 0 && Game_WarpJudge.activew == -1) {
            if (mywalkc <= 0) {
                // Buttons are checked up, down, left, right and only the first one held counts;
                // the facing changes even if the step is then refused.
                if (Game_GetButton.btn[0, 0]) {
                    myh = 1;
                    // Probe the centre of the tile above, converted to world units like
                    // transform.position; e.g. myx 36, myy 60 and zero scroll test (0.36, 0.84).
                    col = Physics2D.OverlapPoint(new Vector2((myx - Game_FieldScrl.scrx) * 0.01f, (myy + 24 - Game_FieldScrl.scry) * 0.01f), obLM);
                    if (col != null) {
                        l = col.GetComponent<Game_ObjectCtrl>().GetNum();
                        // Numbers below 24 can be walked onto, 24 to 33 are items, 34 to 36 shops
                        // and 37 and up talkers; each call gets the number rebased to 0.
                        if (l < 24) {
                            mywalkc = 12;
                        } else if (l < 34) {
                            bgWJ.ItemTalk(l - 24);
                        } else if (l < 37) {
                            bgWJ.ShopTalk(Game_WarpJudge.area, l - 34);
                        } else {
                            bgWJ.NormalTalk(Game_WarpJudge.area, l - 37);
                        }
                    } else if (Mathf.FloorToInt(myy / 24) + 1 < Game_StageInit.fldh && Game_StageInit.fldhit[((Mathf.FloorToInt(myy / 24) + 1) * Game_StageInit.fldw) + Mathf.FloorToInt(myx / 24)] == 0) {
                        mywalkc = 12;
                    }
                } else if (Game_GetButton.btn[0, 1]) {
                    myh = 0;
                    // Same checks as above, mirrored for the tile below.
                    col = Physics2D.OverlapPoint(new Vector2((myx - Game_FieldScrl.scrx) * 0.01f, (myy - 24 - Game_FieldScrl.scry) * 0.01f), obLM);
                    if (col != null) {
                        l = col.GetComponent<Game_ObjectCtrl>().GetNum();
                        if (l < 24) {
                            mywalkc = 12;
                        } else if (l < 34) {
                            bgWJ.ItemTalk(l - 24);
                        } else if (l < 37) {
                            bgWJ.ShopTalk(Game_WarpJudge.area, l - 34);
                        } else {
                            bgWJ.NormalTalk(Game_WarpJudge.area, l - 37);
                        }
                    } else if (Mathf.FloorToInt(myy / 24) - 1 >= 0 && Game_StageInit.fldhit[((Mathf.FloorToInt(myy / 24) - 1) * Game_StageInit.fldw) + Mathf.FloorToInt(myx / 24)] == 0) {
                        mywalkc = 12;
                    }
                } else if (Game_GetButton.btn[0, 2]) {
                    myh = 2;
                    // Left and right probes shift x instead of y; the hit check stays on the
                    // current row.
                    col = Physics2D.OverlapPoint(new Vector2((myx - 24 - Game_FieldScrl.scrx) * 0.01f, (myy - Game_FieldScrl.scry) * 0.01f), obLM);
                    if (col != null) {
                        l = col.GetComponent<Game_ObjectCtrl>().GetNum();
                        if (l < 24) {
                            mywalkc = 12;
                        } else if (l < 34) {
                            bgWJ.ItemTalk(l - 24);
                        } else if (l < 37) {
                            bgWJ.ShopTalk(Game_WarpJudge.area, l - 34);
                        } else {
                            bgWJ.NormalTalk(Game_WarpJudge.area, l - 37);
                        }
                    } else if (Mathf.FloorToInt(myx / 24) - 1 >= 0 && Game_StageInit.fldhit[(Mathf.FloorToInt(myy / 24) * Game_StageInit.fldw) + (Mathf.FloorToInt(myx / 24) - 1)] == 0) {
                        mywalkc = 12;
                    }
                } else if (Game_GetButton.btn[0, 3]) {
                    myh = 3;
                    col = Physics2D.OverlapPoint(new Vector2((myx + 24 - Game_FieldScrl.scrx) * 0.01f, (myy - Game_FieldScrl.scry) * 0.01f), obLM);
                    if (col != null) {
                        l = col.GetComponent<Game_ObjectCtrl>().GetNum();
                        if (l < 24) {
                            mywalkc = 12;
                        } else if (l < 34) {
                            bgWJ.ItemTalk(l - 24);
                        } else if (l < 37) {
                            bgWJ.ShopTalk(Game_WarpJudge.area, l - 34);
                        } else {
                            bgWJ.NormalTalk(Game_WarpJudge.area, l - 37);
                        }
                    } else if (Mathf.FloorToInt(myx / 24) + 1 < Game_StageInit.fldw && Game_StageInit.fldhit[(Mathf.FloorToInt(myy / 24) * Game_StageInit.fldw) + (Mathf.FloorToInt(myx / 24) + 1)] == 0) {
                        mywalkc = 12;
                    }
                }
            }

            // Runs in the same frame a step starts, so a step set to 12 takes 12 frames including
            // this one and ends on a tile centre.
            if (mywalkc > 0) {
                mywalkc--;
                switch (myh) {
                    case 0: myy -= 2; break;
                    case 1: myy += 2; break;
                    case 2: myx -= 2; break;
                    case 3: myx += 2; break;
                }

                // Arrival: probe the tile now stood on.
                if (mywalkc == 0) {
                    col = Physics2D.OverlapPoint(new Vector2((myx - Game_FieldScrl.scrx) * 0.01f, (myy - Game_FieldScrl.scry) * 0.01f), obLM);
                    if (col != null) {
                        l = col.GetComponent<Game_ObjectCtrl>().GetNum();
                        // Only warp objects act on arrival, since objects numbered 24 and up never
                        // start a step.
                        if (l < 24) {
                            switch (l) {
                                // Each warp number maps to { target area, start column, start row
                                // }, which the lines after the switch pass to MapInit; the start
                                // row counts from the top of the map.
                                case 0: Game_WarpJudge.warpp = new int[] { 9, 17, 23 }; break;
                                case 1: Game_WarpJudge.warpp = new int[] { 1, 5, 10 }; break;
                                case 2: Game_WarpJudge.warpp = new int[] { 10, 17, 7 }; break;
                                case 3: Game_WarpJudge.warpp = new int[] { 2, 5, 12 }; break;
                                case 4: Game_WarpJudge.warpp = new int[] { 11, 7, 1 }; break;
                                case 5: Game_WarpJudge.warpp = new int[] { 3, 1, 10 }; break;
                                case 6: Game_WarpJudge.warpp = new int[] { 0, 27, 2 }; break;
                                case 7: Game_WarpJudge.warpp = new int[] { 0, 1, 10 }; break;
                                case 8: Game_WarpJudge.warpp = new int[] { 0, 30, 22 }; break;
                                case 9: Game_WarpJudge.warpp = new int[] { 4, 10, 13 }; break;
                                case 10: Game_WarpJudge.warpp = new int[] { 3, 18, 18 }; break;
                                case 11: Game_WarpJudge.warpp = new int[] { 12, 1, 7 }; break;
                                case 12: Game_WarpJudge.warpp = new int[] { 5, 7, 16 }; break;
                                case 13: Game_WarpJudge.warpp = new int[] { 6, 3, 22 }; break;
                                case 14: Game_WarpJudge.warpp = new int[] { 7, 21, 1 }; break;
                                case 15: Game_WarpJudge.warpp = new int[] { 4, 35, 26 }; break;
                                case 16: Game_WarpJudge.warpp = new int[] { 4, 23, 6 }; break;
                                case 17: Game_WarpJudge.warpp = new int[] { 4, 37, 14 }; break;
                                case 18: Game_WarpJudge.warpp = new int[] { 8, 4, 15 }; break;
                                case 19: Game_WarpJudge.warpp = new int[] { 7, 25, 11 }; break;
                                case 20: Game_WarpJudge.warpp = new int[] { 0, 2, 3 }; break;
                                case 21: Game_WarpJudge.warpp = new int[] { 0, 21, 11 }; break;
                                case 22: Game_WarpJudge.warpp = new int[] { 0, 25, 22 }; break;
                                case 23: Game_WarpJudge.warpp = new int[] { 4, 13, 14 }; break;
                            }

                            Game_WarpJudge.area = Game_WarpJudge.warpp[0];
                            // MapInit reloads the field, moves the player and resets mywalkc, so
                            // no further step runs after this.
                            GameObject.Find("BGParent_Main").GetComponent<Game_StageInit>().MapInit(Game_WarpJudge.area, Game_WarpJudge.warpp[1], Game_WarpJudge.warpp[2]);
                        }
                    } else if (Game_WarpJudge.area < 8 && Random.value < 0.05f) {
                        switch (Game_WarpJudge.area) {
                            // Area 0 chooses by tile, rows counted from the bottom: row 17 and up
                            // gives group 0, else column below 8 gives 3, else column 16 and up on
                            // a row below 10 gives 2, and the rest 1; e.g. column 8, row 5 gives
                            // 1.
                            case 0:
                                if (Mathf.FloorToInt(myy / 24) >= 17) {
                                    j = 0;
                                } else if (Mathf.FloorToInt(myx / 24) < 8) {
                                    j = 3;
                                } else if (Mathf.FloorToInt(myx / 24) >= 16 && Mathf.FloorToInt(myy / 24) < 10) {
                                    j = 2;
                                } else {
                                    j = 1;
                                }
                                break;
                            case 1:
                                j = 0;
                                break;
                            case 2:
                                j = 3;
                                break;
                            case 3:
                                j = 4;
                                break;
                            case 4:
                                if (Mathf.FloorToInt(myy / 24) < 6) {
                                    j = 6;
                                } else if (Mathf.FloorToInt(myx / 24) >= 36) {
                                    j = 7;
                                } else {
                                    j = 5;
                                }
                                break;
                            case 5:
                                j = 6;
                                break;
                            case 6:
                                j = 5;
                                break;
                            case 7:
                                j = 7;
                                break;
                        }
                        // Each group holds three battles and Random.Range(0, 3) yields 0, 1 or 2,
                        // so group 2 starts battle 6, 7 or 8.
                        bfBM.StartBattle((j * 3) + (Random.Range(0, 3)));
                    }
                }
            }
        }

        // Placed every frame, even while input is blocked, so the sprite follows the scroll; 100
        // field units make one world unit.
        transform.position = new Vector3((myx - Game_FieldScrl.scrx) * 0.01f, (myy - Game_FieldScrl.scry) * 0.01f, 0);

        // The first 24 of every 48 frames show one phase and the rest the other; up and down
        // alternate flipX on one sprite, while the sides swap Chr[2] and Chr[3] and left is the
        // right-facing frame mirrored.
        anit = (anit + 1) % 48;
        if (anit < 24) {
            switch (myh) {
                case 0: mySR.sprite = Chr[0]; mySR.flipX = false; break;
                case 1: mySR.sprite = Chr[1]; mySR.flipX = false; break;
                case 2: mySR.sprite = Chr[2]; mySR.flipX = true; break;
                case 3: mySR.sprite = Chr[2]; mySR.flipX = false; break;
            }
        } else {
            switch (myh) {
                case 0: mySR.sprite = Chr[0]; mySR.flipX = true; break;
                case 1: mySR.sprite = Chr[1]; mySR.flipX = true; break;
                case 2: mySR.sprite = Chr[3]; mySR.flipX = true; break;
                case 3: mySR.sprite = Chr[3]; mySR.flipX = false; break;
            }
        }
    }
}
