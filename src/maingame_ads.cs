/*
 * Runs the tutorial hint popup, the Google Mobile Ads banner, interstitial and rewarded-video
 * cycle, admin server requests, pin and doll board checks, world pin bonuses, rate-game prompts
 * and one-time achievements and hints for the main game class. Rewarded video follows a fixed
 * path: initads registers the handlers once and loads the first video, showadmobvideoad clears
 * rewardgiven and shows it, the rewarded handler sets the flag, and the close handler calls
 * processadmobvideoreturn, which reloads and picks the next gamestate from
 * gamestatereturnfromvideo. Popups store the state to return to in donestate on their
 * HandleFadeWithSpirit component before gamestate is overwritten. Achievement, hint and world
 * bonus progress are bit flags in gamedata masked through powerstable, and savedatafile persists
 * them after they change.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using GoogleMobileAds.Api;

using System;
using System.Collections.Generic;



public partial class maingame : MonoBehaviour, IStoreListener
{

    #region "Tutorial"
    /// <summary>
    /// Draws the current tutorial page from tutorialeditorstrings at [lastTutorialSection,
    /// lastTutorialPage]: slots 0 and 1 are previous and next markers where "9" means there is no
    /// such page, slot 2 is the title and slot 3 the body text. The hint image is swapped for the
    /// prefab named in tutorialeditorhints.
    /// </summary>
    void settutorialpopuptext()
    {
        float tempfloat;
        string tempstring1;
        string tempstring2;
        TextMesh textmesh0;

        tempstring1 = tutorialeditorstrings[lastTutorialSection, lastTutorialPage, 2];
        tempstring2 = tutorialeditorstrings[lastTutorialSection, lastTutorialPage, 3];
        // tempstring3 is not reassigned later, so each page change clears the footer.
        string tempstring3 = String.Empty;

        //deactivate back buttons
        GameObject.Find("Tutorial_Popup/Hint/Button0/HL").SetActive(false);
        GameObject.Find("Tutorial_Popup/Hint/Button1/HL").SetActive(false);
        GameObject.Find("Tutorial_Popup/Hint/Button2/HL").SetActive(false);
        GameObject.Find("Tutorial_Popup/Hint/Button3/HL").SetActive(false);

        //prev buttons
        if (!tutorialeditorstrings[lastTutorialSection, lastTutorialPage, 0].Equals("9"))//if prev page exists 
        {
            // A page that exists gets full opacity; a missing one is dimmed to alpha 0.25 in the
            // else branch, for the button and for its label.
            GameObject.Find("Tutorial_Popup/Hint/Button1").GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
            GameObject.Find("Tutorial_Popup/Hint/Button1/Text").GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            GameObject.Find("Tutorial_Popup/Hint/Button1").GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.25f);
            GameObject.Find("Tutorial_Popup/Hint/Button1/Text").GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.25f);
        }

        // next button
        if (!tutorialeditorstrings[lastTutorialSection, lastTutorialPage, 1].Equals("9"))//if next page exists 
        {
            GameObject.Find("Tutorial_Popup/Hint/Button2").GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
            GameObject.Find("Tutorial_Popup/Hint/Button2/Text").GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            GameObject.Find("Tutorial_Popup/Hint/Button2").GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.25f);
            GameObject.Find("Tutorial_Popup/Hint/Button2/Text").GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.25f);
        }

        GameObject.Find("Tutorial_Popup/Hint/Title").GetComponent<TextMesh>().text = tempstring1;
        GameObject.Find("Tutorial_Popup/Hint/Footer").GetComponent<TextMesh>().text = tempstring3;

        // Body text is wrapped to 72.5% of the box's rendered width; a box 4 units wide gives a
        // wrap width of 2.9 units for getformatstring.
        tempfloat = GameObject.Find("Tutorial_Popup/Hint/Box").GetComponent<Renderer>().bounds.size.x * 0.725f;
        textmesh0 = GameObject.Find("Tutorial_Popup/Hint/Text").GetComponent<TextMesh>();
        tempstring1 = getformatstring(textmesh0, tempstring2, tempfloat);
        textmesh0.text = tempstring1;

        GameObject hintimage;
        hintimage = GameObject.Find("Tutorial_Popup/Hint/Image/image");
        if (hintimage != null)
        {
            // Destroy only takes effect at the end of the frame, so the old image is renamed
            // first; otherwise a later path lookup of "Tutorial_Popup/Hint/Image/image" in the
            // same frame could still find it.
            hintimage.name = "ignore";
            Destroy(hintimage, 0f);
            hintimage = null;
        }

        // Hint names of five characters or fewer mean no image for the page; longer names are
        // loaded from Resources under "hint_prefab/".
        if (tutorialeditorhints[lastTutorialSection, lastTutorialPage].Length > 5)
        {
            hintimage = (GameObject)Instantiate(Resources.Load("hint_prefab/" + tutorialeditorhints[lastTutorialSection, lastTutorialPage], typeof(GameObject))) as GameObject;
            hintimage.name = "image";
            // The image gets the anchor's world position and is then parented to the anchor, so it
            // keeps that position as a child.
            hintimage.transform.position = new Vector3(GameObject.Find("Tutorial_Popup/Hint/Image").transform.position.x,
                            GameObject.Find("Tutorial_Popup/Hint/Image").transform.position.y,
                            GameObject.Find("Tutorial_Popup/Hint/Image").transform.position.z);
            hintimage.transform.SetParent(GameObject.Find("Tutorial_Popup/Hint/Image").transform);
        };
    }

    /// <summary>
    /// Removes the mist cloud if one exists, sets the tutorial's HandleTutorial state to 3 and
    /// clears TutorialActive. The tutorial object itself stays in place; destroytutorialinstant
    /// removes it at once.
    /// </summary>
    void destroytutorialpopup()
    {
        GameObject tempobj;

        //hide mist
        tempobj = GameObject.Find("Mist_Cloud_Hint");
        if (tempobj != null)
        {
            Destroy(tempobj, 0f);
        }
        gobjTutorial.GetComponent<HandleTutorial>().state = 3;

        //restore tutorial hints
        TutorialActive = false;
    }

    void destroytutorialinstant()
    {
        // Renamed before the deferred Destroy so path lookups in the same frame no longer find it
        // by its old name.
        gobjTutorial.name = "ignore";
        Destroy(gobjTutorial, 0f);
        // The reference is cleared, so callers must not touch gobjTutorial after this call without
        // rebuilding it.
        gobjTutorial = null;
    }

    #endregion

    #region "Google Ads"

    /// <summary>
    /// Must run only once: a second call would subscribe the close handler to the singleton again,
    /// and processadmobvideoreturn would then run twice for each closed video.
    /// </summary>
    void initads()
    {
        // adrequest is used for banners, and interstitialrequest is reused for every interstitial
        // reload, including the one in HandleOnAdClosed.
        adrequest = new AdRequest.Builder().Build();
        interstitialrequest = new AdRequest.Builder().Build();

        // get singleton reward based video ad reference
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        // Leaving the app has its own handler; processadmobvideoreturn runs only from the close
        // handler, once for each video.
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        //setup interstitial
        videorequest = new AdRequest.Builder().Build();
        // The interstitial is created and loaded here so that showinterstitialad can find it
        // ready; its close handler replaces it after each showing.
        interstitialAd = new InterstitialAd(ANDROIDINTunitId);
        interstitialAd.OnAdClosed += HandleOnAdClosed;
        interstitialAd.LoadAd(interstitialrequest);

        // Load our first AdMob video
        rewardBasedVideo.LoadAd(videorequest, ANDROIDREWARDunitId);

    }

    /// <summary>
    /// When firsttimeedit is above zero, one call is swallowed and the counter is reset to 0, so
    /// only the next call can show an ad. If the interstitial has not finished loading, nothing is
    /// shown and nothing is queued.
    /// </summary>
    void showinterstitialad()
    {
        if (firsttimeedit > 0)
        {
            firsttimeedit = 0;
            return;
        }
        if (interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
    }

    /// <summary>
    /// Clears banneradactive and then removes the current banner; createbannerad sets the flag
    /// again.
    /// </summary>
    void removebannerads()
    {
        banneradactive = false;
        destroybannerad();
    }

    /// <summary>
    /// Each interstitial is shown only once. After it closes it is destroyed, a new one is built
    /// with the same unit id, this handler is subscribed to the new instance, and it is loaded so
    /// the next showinterstitialad has an ad ready.
    /// </summary>
    void HandleOnAdClosed(object sender, EventArgs args)
    {
        interstitialAd.Destroy();
        interstitialAd = new InterstitialAd(ANDROIDINTunitId);
        interstitialAd.OnAdClosed += HandleOnAdClosed;
        interstitialAd.LoadAd(interstitialrequest);
    }

    /// <summary>
    /// banneradactive is set even when a banner already exists, but a new smart banner at the top
    /// is built only when bannerView is null, so repeated calls never stack banners.
    /// </summary>
    void createbannerad()
    {
        banneradactive = true;
        if (bannerView == null)
        {
            bannerView = new BannerView(ANDROIDADunitId, AdSize.SmartBanner, AdPosition.Top);

            bannerView.LoadAd(adrequest);
            bannerView.Show();
        }
    }

    /// <summary>
    /// bannerView is nulled after Destroy so that the next createbannerad builds and loads a fresh
    /// banner.
    /// </summary>
    void destroybannerad()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
            bannerView = null;
        }
    }

    /// <summary>
    /// rewardgiven is cleared before the video shows, so a reward from an earlier video cannot
    /// carry over. It returns false without showing when no video is loaded, so the caller can take
    /// another path. A true result means processadmobvideoreturn will run when the video closes.
    /// </summary>
    bool showadmobvideoad()
    {
        rewardgiven = false;

        if (!rewardBasedVideo.IsLoaded())
        {
            return false;
        }
        rewardBasedVideo.Show();
        return true;
    }

    // Returned when the video ad finishes loading.
    void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    // Returned when the video ad fails to load.
    void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args)
    {
    }

    // Returned when the video ad opens.
    void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    // Returned when the video ad starts playing.
    void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    // Returned when the video ad is closed.
    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // All reward handling waits for the close event, by which time the rewarded event has or
        // has not set rewardgiven.
        processadmobvideoreturn();
    }

    // Returned when the video ad leaves the application.
    void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    void HandleRewardBasedVideoRewarded(object sender, GoogleMobileAds.Api.Reward args)
    {
        // Only the flag is recorded here; processadmobvideoreturn acts on it after the video
        // closes.
        rewardgiven = true;
    }

    /// <summary>
    /// Starts loading the next video, then routes by gamestatereturnfromvideo. For example, if it
    /// came from a level fail with the reward, the fail screen is destroyed and initvideowatched
    /// runs; without the reward, gamestate goes back to level fail. A value matching none of the
    /// four states leaves gamestate unchanged.
    /// </summary>
    void processadmobvideoreturn()
    {
        // Load another ad:
        rewardBasedVideo.LoadAd(videorequest, ANDROIDREWARDunitId);

        // Resources.UnloadUnusedAssets frees loaded assets that nothing references any more once
        // the video has ended.
        Resources.UnloadUnusedAssets();

        if (rewardgiven)
        {
            if (gamestatereturnfromvideo == gamestatelevelfail)
            {
                destroylevelfail();
                initvideowatched();
            };
            if (gamestatereturnfromvideo == gamestatelevelintro)
            {
                initvideowatchedextralife(gamestatelevelintro);
            }
            // Out of lives with a reward is treated like the level intro case: both grant the
            // extra life and continue to the level intro.
            if (gamestatereturnfromvideo == gamestateoutoflives)
            {
                initvideowatchedextralife(gamestatelevelintro);
            }
            if (gamestatereturnfromvideo == gamestatelistlevelinfo)
            {
                gamestate = gamestatelistlevelinfo;
            }
        }
        else//back to wherever else
        {
            if (gamestatereturnfromvideo == gamestatelevelfail)
            {
                gamestate = gamestatelevelfail;
            }
            if (gamestatereturnfromvideo == gamestatelevelintro)
            {
                gamestate = gamestatelevelintro;
            }
            if (gamestatereturnfromvideo == gamestatelistlevelinfo)
            {
                gamestate = gamestatelistlevelinfo;
            }
            // Out of lives without a reward goes to the level intro rather than back to the
            // out-of-lives state.
            if (gamestatereturnfromvideo == gamestateoutoflives)
            {
                gamestate = gamestatelevelintro;
            }
        };
    }

    #endregion

    #region "Admin"

    /// <summary>
    /// For every level index below MapProgress, MapPins is set to the solved bit alone, which
    /// overwrites any other pin bits, the score becomes 0 and the board type becomes potions. A
    /// MapProgress of 0 changes nothing.
    /// </summary>
    void unlockmapprogress()
    {
        int i;

        for (i = 0; i < gamedata.MapProgress; i++)
        {
            gamedata.MapPins[i] = pinearnedsolved;
            gamedata.MapScore[i] = 0;
            gamedata.MapType[i] = boardtypepotions;
        }
    }

    /// <summary>
    /// Builds a JSON request for the top map scores of level index and sends it through
    /// syncednetworkcall with the top-score error message and destination. The other admin requests
    /// in this region follow the same field layout.
    /// </summary>
    void getmapHS(int index)
    {
        JSONObject myjsonobject;
        myjsonobject = new JSONObject();
        myjsonobject.put("Action", mvactiongettopscoresmap);
        myjsonobject.put("AID", gamedata.AccountID);
        myjsonobject.put("Admin", gamedata.Admin);
        myjsonobject.put("Source", UnitySource);
        myjsonobject.put("Account", gamedata.DeviceID);
        myjsonobject.put("LevelID", index);

        syncednetworkcall(myjsonobject.toString(), neterrormsggettopscoresmap, neterrordesttopscoresmap, true, true);
    }

    void getadmindata()
    {
        JSONObject myjsonobject;
        myjsonobject = new JSONObject();
        myjsonobject.put("Action", mvactiongetadmindata);
        myjsonobject.put("AID", gamedata.AccountID);
        myjsonobject.put("Admin", gamedata.Admin);
        myjsonobject.put("Source", UnitySource);
        myjsonobject.put("Account", gamedata.DeviceID);

        // Shares its error message and destination pair with setadmindata and purgename.
        syncednetworkcall(myjsonobject.toString(), neterrormsgadmin, neterrordestadmin, true, true);
    }

    void setadmindata()
    {
        JSONObject myjsonobject;
        myjsonobject = new JSONObject();
        myjsonobject.put("Action", mvactionsetadmindata);
        myjsonobject.put("AID", gamedata.AccountID);
        myjsonobject.put("Admin", gamedata.Admin);
        myjsonobject.put("Source", UnitySource);
        myjsonobject.put("Account", gamedata.DeviceID);
        // setadmindata differs from getadmindata only in this field, which sends the current
        // AdminMessage to the server.
        myjsonobject.put("SetServerMessage", AdminMessage);

        syncednetworkcall(myjsonobject.toString(), neterrormsgadmin, neterrordestadmin, true, true);
    }
    /// <summary>
    /// Shows a hint popup with "title" and "message"
    /// </summary>
    /// <param name="title">Title.</param>
    /// <param name="msg">Message.</param>
    void initmessage(string title, string msg)
    {
        // Centres the popup on the screen and leaves the three extra text arguments empty.
        inithintpopup(title, msg, String.Empty, String.Empty, String.Empty, wxsize / 2f, wysize / 2f);
    }

    void initemptylist()
    {
        // GameObject.Find below needs the List_Levels object, so the header is set only after
        // initlistlevel has run with an empty JSON object.
        initlistlevel(new JSONObject());
        GameObject.Find("List_Levels/Header/Text").GetComponent<TextMesh>().text = "No List Selected";
    }


    void initadminmenu()
    {
        playsound(13);
        deactivatemainmenu();
        gamestate = gamestateadminmenu;
        // Keeps the current AdminMessage in inputundo before the admin data request is sent.
        inputundo = AdminMessage;

        getadmindata();

        gobjAdminMenu = (GameObject)Instantiate(Resources.Load("prefab/Admin_Menu", typeof(GameObject))) as GameObject;
        // The fixed name lets the "Admin_Menu/..." path lookups below find this instance.
        gobjAdminMenu.name = "Admin_Menu";

        GameObject.Find("Admin_Menu/Button0/HL").SetActive(false);
        GameObject.Find("Admin_Menu/Button1/HL").SetActive(false);

        // convertscreentodisplayxy writes the centre point into convx and convy, which the next
        // line reads; the menu sits on editorinputlayer.
        convertscreentodisplayxy(wxsize / 2f, wysize / 2f, 1.0f);
        gobjAdminMenu.transform.position = new Vector3(convx, convy, editorinputlayer);
        gobjAdminMenu.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    void destroyadminmenu()
    {

        if (gobjAdminMenu != null)
        {
            Destroy(gobjAdminMenu, 0f);
            gobjAdminMenu = null;
        }
    }

    /// <summary>
    /// Same steps as initadminmenu but with the Admin_Purge prefab. The instance is also named
    /// Admin_Menu and stored in gobjAdminMenu, so the same button paths, and either destroy method,
    /// work for both screens.
    /// </summary>
    void initadminpurge()
    {
        playsound(13);
        deactivatemainmenu();
        gamestate = gamestateadminpurge;
        inputundo = AdminMessage;

        getadmindata();

        gobjAdminMenu = (GameObject)Instantiate(Resources.Load("prefab/Admin_Purge", typeof(GameObject))) as GameObject;
        gobjAdminMenu.name = "Admin_Menu";

        GameObject.Find("Admin_Menu/Button0/HL").SetActive(false);
        GameObject.Find("Admin_Menu/Button1/HL").SetActive(false);

        convertscreentodisplayxy(wxsize / 2f, wysize / 2f, 1.0f);
        gobjAdminMenu.transform.position = new Vector3(convx, convy, editorinputlayer);
        gobjAdminMenu.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    void destroyadminpurge()
    {

        if (gobjAdminMenu != null)
        {
            Destroy(gobjAdminMenu, 0f);
            gobjAdminMenu = null;
        }
    }
    #endregion

    #region powerups
    /// <summary>
    /// Turns a board spot into an open claw: it clears the block, sets the claw misc sprite index
    /// and gives it clawcount. With solve true only the spot data changes and nothing is drawn.
    /// </summary>
    void createopenclaw(MVBoard board, int tx, int ty, bool solve)
    {
        board.Spots[tx, ty].blockactive = false;
        board.Spots[tx, ty].miscactive = true;
        board.Spots[tx, ty].misc = spritemiscclaw2;
        board.Spots[tx, ty].misccount = clawcount;
        if (solve)
        {
            return;
        }
        convertscreentodisplayxy(board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, 1.0f);
        // The misc sprite object is created only when the spot has none yet; otherwise the
        // existing one is reused and only its sprite is swapped.
        if (board.Spots[tx, ty].gobjMisc == null)
        {
            board.Spots[tx, ty].gobjMisc = new GameObject();
            board.Spots[tx, ty].gobjMisc.name = "Game_Piece_Misc";
            board.Spots[tx, ty].gobjMisc.transform.SetParent(board.TheBoard.transform);
            board.Spots[tx, ty].gobjMisc.AddComponent<SpriteRenderer>();
            board.Spots[tx, ty].gobjMisc.GetComponent<SpriteRenderer>().sprite = new Sprite();
        }
        board.Spots[tx, ty].gobjMisc.GetComponent<SpriteRenderer>().sprite = spritemisc[spritemiscclaw2];

        GameObject tempgobj;
        tempgobj = new GameObject();
        tempgobj.name = "Game_Piece_Misc_Back";
        tempgobj.AddComponent<SpriteRenderer>();
        tempgobj.GetComponent<SpriteRenderer>().sprite = new Sprite();
        tempgobj.GetComponent<SpriteRenderer>().sprite = spritemisc[spritemiscorb];
        // The orb backing is placed at the spot's display position with z at pieceslayer + 1 and
        // then parented, so it keeps its world position under the misc object, which ends up at
        // pieceslayer + 2.
        tempgobj.transform.position = new Vector3(convx, convy, pieceslayer + 1f);
        tempgobj.transform.SetParent(board.Spots[tx,ty].gobjMisc.transform);





        convertscreentodisplayxy(board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, 1.0f);
        board.Spots[tx, ty].gobjMisc.transform.position = new Vector3(convx, convy, pieceslayer + 2);
    }
    #endregion
    #region ratings
    /// <summary>
    /// Counts the solved, charms and moves pin bits over the world's maxworldlevels levels, which
    /// sit in MapPins from world * maxworldlevels onward. Each level adds 0 to 3, so a full world
    /// scores 3 * maxworldlevels; with 20 levels, world 1 covers indexes 20 to 39 and can score at
    /// most 60.
    /// </summary>
    int getpinsinworld(int world)
    {
        int i;
        int foundit;

        foundit = 0;
        for (i = 0; i < maxworldlevels; i++)
        {
            if ((gamedata.MapPins[i + (world * maxworldlevels)] & pinearnedsolved) != 0)
            {
                foundit++;
            }
            if ((gamedata.MapPins[i + (world * maxworldlevels)] & pinearnedcharms) != 0)
            {
                foundit++;
            }
            if ((gamedata.MapPins[i + (world * maxworldlevels)] & pinearnedmoves) != 0)
            {
                foundit++;
            }
        }
        return foundit;
    }
    /// <summary>
    /// Sees if you have earned the ratings bonus for any world.
    /// Checked after clearing levelfinal and on startup
    /// </summary>
    void checkworldbonusearned()
    {
        int i;
        int foundit;

        for (i = 0; i < maxworlds; i++)
        {
            // Worlds whose bonus bit is already set are skipped, so each world's bonus is granted
            // only once.
            if ((gamedata.worldbonusesearned & powerstable[i]) == 0)
            {
                foundit = getpinsinworld(i);
                if (foundit == 3 * maxworldlevels)
                {
                    // The bonus bit and coins are applied only when inithintpopup returns true;
                    // otherwise the world stays unearned and is checked again next time.
                    if (inithintpopup("Pin Collector", "Congratulations, you have collected all of the Pins in World " + (i + 1) + ".\n\nYou have earned " + worldbonuscoins[i] + " coins as a reward!", String.Empty, String.Empty, String.Empty, 0f, 0f) == true)
                    {
                        //for this i am not convinced to create and inittransitionbeautiful(especially if there is a popup after the transition)
                        //need to be careful not to allow this popup to bounce strangely between to other gamestates
                        //so for now i will just set the world bonusers earned and hope that works out
                        gamedata.worldbonusesearned |= powerstable[i];
                        givecoins(worldbonuscoins[i]);
                        // The loop stops after one award, so at most one world bonus popup comes
                        // from each call.
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Checks if player is eligible to be nagged to rate the game
    /// Only on the correct mobile platform
    /// Have not already rated the game
    /// Have not already rejected rating the game
    /// Have passed the 1st (or next) rating nag level
    /// Have not passed the 31st rating nag level
    /// </summary>
    void checkrategame()
    {
        if ((Application.platform != RuntimePlatform.Android) && (Application.platform != RuntimePlatform.IPhonePlayer))//not androiod or ios
        {
            return;
        }
        if ((gamedata.achvflags & powerstable[achvrategame]) != 0)//already rated
        {
            return;
        }
        if (gamedata.MapProgress < gamedata.nextratenag)//not passed level to nag
        {
            return;
        }
        if (gamedata.MapProgress >= ratenagmax)//nag max
        {
            return;
        }
        // The next prompt threshold is raised and saved before the popup opens, so closing it
        // cannot bring the prompt back at the same progress. With nextratenag 10, ratenagplus 15
        // and MapProgress 12, the prompt shows and the next threshold is 25.
        gamedata.nextratenag += ratenagplus;

        savedatafile();

        initrategame();
    }

    void initrategame()
    {
        gobjRateGame = (GameObject)Instantiate(Resources.Load("prefab/Rate_Game", typeof(GameObject))) as GameObject;
        gobjRateGame.name = "Rate_Game";
        // The popup starts fully transparent and fades in; donestate keeps the current gamestate
        // as the state to return to.
        gobjRateGame.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
        gobjRateGame.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0;
        gobjRateGame.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0;
        gobjRateGame.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0;
        gobjRateGame.GetComponent<HandleFadeWithSpirit>().donestate = gamestate;

        // gamestate is overwritten only after it has been copied into donestate above.
        gamestate = gamestaterategame;

        convertscreentodisplayxy(wxsize / 2f, wysize / 2f, 1f);
        gobjRateGame.transform.position = new Vector3(convx, convy, touchlayer);

        //deactivate back buttons
        GameObject.Find("Rate_Game/Button0/HL").SetActive(false);
        GameObject.Find("Rate_Game/Button1/HL").SetActive(false);
    }
    void destroyrategame()
    {
        if (gobjRateGame != null)
        {
            Destroy(gobjRateGame, 0f);
            gobjRateGame = null;
        }
    }
    void openrategame()
    {
        // Setting the rated flag makes checkrategame return early from now on. The coins are
        // granted when the store page is opened, whether or not a rating follows.
        gamedata.achvflags |= powerstable[achvrategame];
        givecoins(RateGameCoins);
        Application.OpenURL("market://details?id=com.renrador.matchvoodoo");
    }
    #endregion
    #region "Achievements & Mischints"

    void initreparsedatabase()
    {
    }

    /// <summary>
    /// Only pin boards are traced. The 11x11 tempgridpinpath is zeroed and then marked from every
    /// active spot holding a pin item.
    /// </summary>
    void setpinpath(MVBoard board)
    {
        int i, j;

        if (board.Type != boardtypepins)
        {
            return;
        }
        for (i = 0; i < 11; i++)
        {
            for (j = 0; j < 11; j++)
            {
                tempgridpinpath[i, j] = 0;
            }
        }
        for (i = 0; i < 11; i++)
        {
            for (j = 0; j < 11; j++)
            {
                if ((board.Spots[i, j].active == true) && (board.Spots[i, j].item == itempin))
                {
                    settemppinpath(board, i, j);
                }
            }
        }
    }

    /// <summary>
    /// Marks the pin's column from ty downward until a wall row. At that wall it branches to the
    /// left and right columns at the same row; a branch that starts on a wall, or in column 0 or
    /// column 10 and beyond, stops at once. For example, a pin at (3,2) with a wall at (3,5) marks
    /// (3,2), (3,3) and (3,4), then tries (2,5) and (4,5).
    /// </summary>
    void settemppinpath(MVBoard board, int tx, int ty)
    {
        if (board.Spots[tx, ty].wall == walliswall)
        {
            return;
        }
        if (tx == 0)
        {
            return;
        }
        if (tx >= 10)
        {
            return;
        }
        tempgridpinpath[tx, ty] = 1;
        ty++;
        while (ty < 10)
        {
            if (board.Spots[tx, ty].wall == walliswall)
            {
                settemppinpath(board, tx - 1, ty);
                settemppinpath(board, tx + 1, ty);
                break;
            }
            else
            {
                tempgridpinpath[tx, ty] = 1;
            }
            ty++;
        }
    }

    /// <summary>
    /// Non-pin boards always pass. On pin boards each active edititemPin piece must pass
    /// testpinpath and then testpinfreefall, and one failure is enough to make the result false.
    /// </summary>
    bool arepinsvalid(MVBoard board)
    {
        int i, j;
        bool returnvalue = true;

        if (board.Type != boardtypepins)
        {
            return returnvalue;
        }

        for (i = 0; i < 11; i++)
        {
            for (j = 0; j < 11; j++)
            {
                if ((board.Spots[i, j].pieceactive) && (board.Spots[i, j].piece == edititemPin))
                {
                    if (testpinpath(board, i, j) != true)
                    {
                        returnvalue = false;
                    }
                    else if (testpinfreefall(board, i, j) != true)
                    {
                        returnvalue = false;
                    }
                }
            }
        }
        return returnvalue;
    }

    /// <summary>
    /// The spot directly below the pin must be open or a pass-through tech wall. The scan then runs
    /// down to the first wall that blocks. Any open spot below that wall, before row 10, fails the
    /// test; if none is found before row 10, the pin passes.
    /// </summary>
    bool testpinpath(MVBoard board, int tx, int ty)
    {
        bool returnvalue = true;
        ty++;
        if (board.Spots[tx, ty].wall == walliswall)
        {
            if ((board.Spots[tx, ty].techactive == false) || (board.Spots[tx, ty].tech != techtypepass))
            {
                return false;
            }
        }
        while (true)
        {
            ty++;
            if ((board.Spots[tx, ty].wall == walliswall) && ((board.Spots[tx, ty].techactive == false) || (board.Spots[tx, ty].tech != techtypepass)))
            {
                break;
            }
        };

        while (true)
        {
            ty++;
            if (ty >= 10)
            {
                break;
            }
            if (board.Spots[tx, ty].wall == wallisopen)
            {
                returnvalue = false;
                break;
            }
        }
        return returnvalue;
    }

    /// <summary>
    /// Scans down from the pin and skips blank pieces and pass-through walls. It returns true at
    /// the first spot without an active piece or holding a non-blank piece, and false at the first
    /// blocking wall.
    /// </summary>
    bool testpinfreefall(MVBoard board, int tx, int ty)
    {
        bool returnvalue = false;

        while (true)
        {
            ty++;
            if (board.Spots[tx, ty].wall == walliswall)
            {
                if ((board.Spots[tx, ty].techactive == false) || (board.Spots[tx, ty].tech != techtypepass))
                {
                    break;
                }
            }
            else if (board.Spots[tx, ty].pieceactive == true)
            {
                if (board.Spots[tx, ty].piece != edititemBlank)
                {
                    returnvalue = true;
                    break;
                }
            }
            else
            {
                returnvalue = true;
                break;
            }
        };
        return returnvalue;
    }

    /// <summary>
    /// A doll whose footprint no longer fits has its object deactivated rather than destroyed, and
    /// dollactive is cleared so it is skipped afterwards.
    /// </summary>
    void checkdollsstillplace(MVBoard board)
    {
        int i, j;

        for (i = 0; i < 11; i++)
        {
            for (j = 0; j < 11; j++)
            {
                if (board.Spots[i, j].dollactive == true)
                {
                    if (isdollstillok(board, board.Spots[i, j].doll, i, j) == false)
                    {
                        board.Spots[i, j].dollactive = false;
                        board.Spots[i, j].gobjDoll.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The footprint of dollsizes[item,0] by dollsizes[item,1] spots, starting at (xloc, yloc),
    /// must stay below index 10 on both axes and cover no wall. For example, a 2x2 doll at (9,3)
    /// reaches column 10 and fails.
    /// </summary>
    bool isdollstillok(MVBoard board, int item, int xloc, int yloc)
    {
        int i, j;
        int itemxsize = 1, itemysize = 1;
        bool returnvalue = true;

        itemxsize = dollsizes[item, 0];
        itemysize = dollsizes[item, 1];
        for (i = 0; i < itemxsize; i++)
        {
            for (j = 0; j < itemysize; j++)
            {
                if (xloc + i >= 10)
                {
                    returnvalue = false;
                    break;
                }
                if (yloc + j >= 10)
                {
                    returnvalue = false;
                    break;
                }
                if (board.Spots[xloc + i, yloc + j].wall == walliswall)
                {
                    returnvalue = false;
                    break;
                }
            }
        }
        return returnvalue;
    }


    void checkachv()
    {
        // Checks run only in map play: level final at map indexes 11, 49, 99 and 199, and level
        // intro at 13. forcegive grants the achievement even if its popup is not shown.
        if (gamestateplayfrom == gamestateplayfrommap)
        {
            if (gamestate == gamestatelevelfinal)
            {
                if (currentmaplevel == 11)
                {
                    checkhaveachv(achvtarotbooster, true);
                    return;
                }
                if (currentmaplevel == 49)
                {
                    checkhaveachv(achvlevel50, true);
                    return;
                }
                if (currentmaplevel == 99)
                {
                    checkhaveachv(achvlevel100, true);
                    return;
                }
                if (currentmaplevel == 199)
                {
                    checkhaveachv(achvlevel200, true);
                    return;
                }
            }
            if (gamestate == gamestatelevelintro)
            {
                if (currentmaplevel == 13)
                {
                    checkhaveachv(achvtarotcard, true);
                    return;
                }
            }
        }
    }


    /// <summary>
    /// Returns true in every case. An achievement already held returns at once; otherwise its popup
    /// is shown with share text for the boss and level milestones, and the flag, the reward and a
    /// save follow if the popup reports true or forcegive is set.
    /// </summary>
    bool checkhaveachv(int ind, bool forcegive)
    {
        bool tempvalue;
        if ((gamedata.achvflags & powerstable[ind]) != 0)
        {
            return true;
        }

        if (ind == achvfirstboss)
        {
            tempvalue = inithintpopup(achvstrings[ind, 1], achvstrings[ind, 2], achvstrings[ind, 3], String.Empty, " rescued a Voodoo Doll playing Match Voodoo!", wxsize / 2f, wysize / 2f);
        }
        else if (ind == achvsecondboss)
        {
            tempvalue = inithintpopup(achvstrings[ind, 1], achvstrings[ind, 2], achvstrings[ind, 3], String.Empty, " rescued another Voodoo Doll playing Match Voodoo!", wxsize / 2f, wysize / 2f);
        }
        else if (ind == achvlevel50)
        {
            tempvalue = inithintpopup(achvstrings[ind, 1], achvstrings[ind, 2], achvstrings[ind, 3], String.Empty, " completed level 50 playing Match Voodoo!", wxsize / 2f, wysize / 2f);
        }
        else if (ind == achvlevel100)
        {
            tempvalue = inithintpopup(achvstrings[ind, 1], achvstrings[ind, 2], achvstrings[ind, 3], String.Empty, " completed level 100 playing Match Voodoo!", wxsize / 2f, wysize / 2f);
        }
        else if (ind == achvlevel200)
        {
            tempvalue = inithintpopup(achvstrings[ind, 1], achvstrings[ind, 2], achvstrings[ind, 3], String.Empty, " completed level 200 playing Match Voodoo!", wxsize / 2f, wysize / 2f);
        }
        else
        {
            tempvalue = inithintpopup(achvstrings[ind, 1], achvstrings[ind, 2], achvstrings[ind, 3], String.Empty, String.Empty, wxsize / 2f, wysize / 2f);
        }
        if (tempvalue || forcegive)
        {
            gamedata.achvflags |= powerstable[ind];
            giveachv(ind);
            savedatafile();
        }
        return true;
    }

    /// <summary>
    /// Converts an achievement into tarot counts in TarotPre or TarotPost and saves. Every branch
    /// except tarotbooster refreshes the in-game tarot display, and an index with no branch only
    /// saves.
    /// </summary>
    void giveachv(int index)
    {
        if (index == achvtarotbooster)
        {
            gamedata.TarotPre[0] += 1;
        }
        else if (index == achvtarotcard)
        {
            gamedata.TarotPost[0] += 1;
            updatetarotingame();
        }
        else if (index == achvfirstboss)
        {
            gamedata.TarotPost[3] += 1;
            updatetarotingame();
        }
        else if (index == achvsecondboss)
        {
            gamedata.TarotPost[4] += 1;
            updatetarotingame();
        }
        else if (index == achvlevel50)
        {
            gamedata.TarotPre[0] += 1;
            gamedata.TarotPre[1] += 1;
            gamedata.TarotPre[2] += 1;
            updatetarotingame();
        }
        else if (index == achvlevel100)
        {
            gamedata.TarotPost[1] += 1;
            gamedata.TarotPost[2] += 1;
            gamedata.TarotPost[3] += 1;
            updatetarotingame();
        }
        else if (index == achvlevel200)
        {
            gamedata.TarotPost[0] += 1;
            gamedata.TarotPost[1] += 1;
            gamedata.TarotPost[2] += 1;
            gamedata.TarotPost[3] += 1;
            gamedata.TarotPost[4] += 1;
            updatetarotingame();
        }
        savedatafile();
    }

    void fixachvonrestore()
    {
    }
    void checkmischints()
    {
        // The tarot booster hint is tied to the level intro of map index 12 in map play.
        if ((gamestateplayfrom == gamestateplayfrommap) && (gamestate == gamestatelevelintro) && (currentmaplevel == 12))
        {
            checkmischint(mischinttarotbooster);
        }
    }

    /// <summary>
    /// Shows a one-time hint. Unlike achievements, the flag is set whatever inithintpopup returns,
    /// so the hint is not offered again even if its popup did not appear.
    /// </summary>
    void checkmischint(int ind)
    {
        if ((gamedata.mischintflags & powerstable[ind]) != 0)
        {
            return;
        }

        inithintpopup(mischintstrings[ind, 1], mischintstrings[ind, 2], mischintstrings[ind, 3], String.Empty, String.Empty, wxsize / 2f, wysize / 2f);
        gamedata.mischintflags |= powerstable[ind];
        savedatafile();
    }

    #endregion achv


    #region weekly development choice



    void setdevchoice(MVBoard board)
    {
    }
    #endregion weekly development choice

    #region "delete level"

    void deletelevel()
    {
    }


    void initdeletelevel()
    {
    }

    /// <summary>
    /// The reference is nulled after the deferred Destroy so a repeat call does nothing.
    /// </summary>
    void destroyconfirmdelete()
    {
        if (gobjConfirmDelete != null)
        {
            Destroy(gobjConfirmDelete, 0f);
            gobjConfirmDelete = null;
        }
    }

    void checkconfirmdeletelinks(int mx, int my, int mx2, int my2)
    {
    }
    #endregion "user options"

    void purgename()
    {
        JSONObject myjsonobject;
        myjsonobject = new JSONObject();
        myjsonobject.put("Action", mvactionpurgename);
        myjsonobject.put("AID", gamedata.AccountID);
        myjsonobject.put("Admin", gamedata.Admin);
        myjsonobject.put("Source", UnitySource);
        myjsonobject.put("Account", gamedata.DeviceID);
        myjsonobject.put("Purge", AdminPurge);

        // Sends AdminPurge with the same error handling pair as the other admin requests.
        syncednetworkcall(myjsonobject.toString(), neterrormsgadmin, neterrordestadmin, true, true);
    }

    /// <summary>
    /// setup text for infopopup prefab and instantiate it
    /// </summary>
    /// <param name="title">Title.</param>
    /// <param name="text">Text.</param>
    void initinfopopupwshare(string title, string text, int destination)
    {
        // The popup is named "Popup" so the button and text path lookups below find it, and it
        // fades in from zero alpha at the screen centre on clearboardlayer.
        gobjInfo = (GameObject)Instantiate(Resources.Load("prefab/InfoPopupWShare", typeof(GameObject))) as GameObject;
        gobjInfo.name = "Popup";
        convertscreentodisplayxy(wxsize / 2f, wysize / 2f, 1f);
        gobjInfo.transform.position = new Vector3(convx, convy, clearboardlayer);
        gobjInfo.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
        gobjInfo.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0f;
        gobjInfo.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0f;
        gobjInfo.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0f;

        // gamestatedestinationnone means returning to the state that was active before the popup;
        // any other destination replaces that state.
        if (destination == gamestatedestinationnone)
        {
            gobjInfo.GetComponent<HandleFadeWithSpirit>().donestate = gamestate;
        }
        else
        {
            gobjInfo.GetComponent<HandleFadeWithSpirit>().donestate = destination;
        }
        // gamestate is switched only after donestate has captured the previous value.
        gamestate = gamestateinfopopup;
        GameObject.Find("Popup/Button0/HL").SetActive(false);
        GameObject.Find("Popup/Button1/HL").SetActive(false);
        GameObject.Find("Popup/Button2/HL").SetActive(false);

        TextMesh textmesh0;
        textmesh0 = GameObject.Find("Popup/Text1").GetComponent<TextMesh>();
        textmesh0.text = title;


        float tempfloat;
        string temps;
        // The body is wrapped to 75% of the box's rendered width before it is shown.
        tempfloat = GameObject.Find("Popup/Box").GetComponent<Renderer>().bounds.size.x * 0.75f;
        textmesh0 = GameObject.Find("Popup/Text2").GetComponent<TextMesh>();
        temps = getformatstring(textmesh0, text, tempfloat);
        textmesh0.text = temps;
    }
}
