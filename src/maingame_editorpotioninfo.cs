using UnityEngine;
using UnityEngine.Purchasing;

#if UNITY_ANDROID || UNITY_IOS
using UnityEngine.Advertisements;
#endif

#if UNITY_ANDROID
using UnityEngine.Purchasing.Security;
#endif


public partial class maingame : MonoBehaviour, IStoreListener
{
    void checkeditorpotioninfolinks(MVBoard board, int mx, int my, int mx2, int my2)
    {
        float                           tx, ty;
        GameObject                      gobj;

        if ((mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease || mouseeventtype == mouseeventtypeclick))
        {
            gobjArrowUp         = GameObject.Find("Editor_Info/Banner4/Color/Arrow_Up_HL");
            gobjArrowDown       = GameObject.Find("Editor_Info/Banner4/Color/Arrow_Down_HL");
            if ((mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease))
            {
                gobjArrowUp.SetActive(false);
                gobjArrowDown.SetActive(false);
                gobjDone.SetActive(false);
            }

            convertdisplaytoscreenxy((gobjArrowUp.GetComponent<Renderer>().bounds.center.x), (gobjArrowUp.GetComponent<Renderer>().bounds.center.y), 1);
            tx = convx - gobjArrowUp.GetComponent<Renderer>().bounds.size.x / 2;
            var endX = convx + gobjArrowUp.GetComponent<Renderer>().bounds.size.x / 2;
            ty = convy - gobjArrowUp.GetComponent<Renderer>().bounds.size.y / 2;
            var endY = convy + gobjArrowUp.GetComponent<Renderer>().bounds.size.y / 2;
            if (mx > tx && mx < endX && my > ty && my < endY)
            {
                if ((mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease))
                {
                    touchboard(board);
                    inccount(board);
                }
                else
                {
                    gobjArrowUp.SetActive(true);
                }
            }

            convertdisplaytoscreenxy((gobjArrowDown.GetComponent<Renderer>().bounds.center.x), (gobjArrowDown.GetComponent<Renderer>().bounds.center.y), 1);
            tx = convx - gobjArrowDown.GetComponent<Renderer>().bounds.size.x / 2;
            endX = convx + gobjArrowDown.GetComponent<Renderer>().bounds.size.x / 2;
            ty = convy - gobjArrowDown.GetComponent<Renderer>().bounds.size.y / 2;
            endY = convy + gobjArrowDown.GetComponent<Renderer>().bounds.size.y / 2;
            if (mx > tx && mx < endX && my > ty && my < endY)
            {
                if ((mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease))
                {
                    touchboard(board);
                    deccount(board);
                }
                else
                {
                    gobjArrowDown.SetActive(true);
                }
            }

            for (var a = 0; a < 9; a++)
            {
                if (activepotioncolors[a] && selectpotioncolors[a])
                {
                    convertdisplaytoscreenxy((gobjEditorOverlayPotionColors[a].GetComponent<Renderer>().bounds.center.x), (gobjEditorOverlayPotionColors[a].GetComponent<Renderer>().bounds.center.y), 1);
                    tx = convx - gobjEditorOverlayPotionColors[a].GetComponent<Renderer>().bounds.size.x / 2;
                    endX = convx + gobjEditorOverlayPotionColors[a].GetComponent<Renderer>().bounds.size.x / 2;
                    ty = convy - gobjEditorOverlayPotionColors[a].GetComponent<Renderer>().bounds.size.y / 2;
                    endY = convy + gobjEditorOverlayPotionColors[a].GetComponent<Renderer>().bounds.size.y / 2;
                    if (mx > tx && mx < endX && my > ty && my < endY)
                    {
                        if ((mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease))
                        {
                            board.BottlesColor[currentbottle] = a;
                            setactivepotioncolors(board);
                        }
                    }
                }
            }
            for (var a = 0; a < board.BottleCount; a++)
            {
                gobj                    = GameObject.Find("Editor_Info/Banner4/Base/Bottle" + a);
                convertdisplaytoscreenxy((gobj.GetComponent<Renderer>().bounds.center.x), (gobj.GetComponent<Renderer>().bounds.center.y), 1);
                tx                      = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
                endX                    = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
                ty                      = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
                endY                    = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
                if (mx > tx && mx < endX && my > ty && my < endY)
                {
                    playsound(13);
                    initeditoroverlaypotioninfo(board, a);
                }
            }
            //done with colors
            convertdisplaytoscreenxy((gobjDone.GetComponent<Renderer>().bounds.center.x), (gobjDone.GetComponent<Renderer>().bounds.center.y), 1);
            tx = convx - gobjDone.GetComponent<Renderer>().bounds.size.x / 2;
            endX = convx + gobjDone.GetComponent<Renderer>().bounds.size.x / 2;
            ty = convy - gobjDone.GetComponent<Renderer>().bounds.size.y / 2;
            endY = convy + gobjDone.GetComponent<Renderer>().bounds.size.y / 2;
            if (mx > tx && mx < endX && my > ty && my < endY)
            {
                if ((mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease))
                {
                    gobjPotionFade.SetActive(false);
                    gobj = GameObject.Find("Editor_Info/Banner4/Potions");
                    gobj.SetActive(true);
                    closeeditorpotioninfo(board);
                }
                else
                {
                    gobjDone.SetActive(true);
                }
            }
        }
        mouseeventtype                  = 0; //we came in for an overlay based mouse change, dump it here, only need it once.
    }

    void clearbuttons(MVBoard board)
    {
        if (currentbuildlayer != buildlayeroptions)
        {
            return;
        }

        for (var i = 0; i < 7; i++)
        {
            var go = GameObject.Find("Editor_Info/editor_button" + i + "/HL");
            if (go != null)
            {
                go.SetActive(false);
            }
        }
    }
}
