using System;
using UnityEngine;
using UnityEngine.Advertisements;
#if true // Facebook
using Facebook.Unity;
#endif
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
 private void
 processnetworkdata
  (
  string data
  )
 {
  JSONObject json;
  JSONObject joblevelinfo;
  int status = mvactionnone;
  long llid = 0;

  listlevelinfodata = data;

  if (data == null || data.Length < 5)
  {
   json = new JSONObject();
  } else
  {
  try { json = new JSONObject(data); } catch (Exception ) { json = new JSONObject(); }
  }

  if (!json.isNull("BanMessage"))
  {
   ignoreautosync = true;
   initmessage(json.getString("MessageTitle"),json.getString("BanMessage"));
  }

  if (!json.isNull("Message"))
  {
   initmessage(json.getString("MessageTitle"),json.getString("Message"));
  }

  if (!json.isNull("UnlimitedLivesSale"))
  {
   unlimitedsaleactive = json.getInt("UnlimitedLivesSale");
  }
  

  if (!json.isNull("ServerMessage") && !ServerMessageShown)
  {
   ServerMessageShown = true;
   initmessage(json.getString("MessageTitle"),json.getString("ServerMessage"));
  }

  if (!json.isNull("Status")) { status = json.getInt("Status"); }


  if (!json.isNull("CurrentDaily")) { CurrentDaily = json.getInt("CurrentDaily"); }

  gamedata.Admin = 0;

  if (!json.isNull("AccountID")) { gamedata.AccountID = json.getLong("AccountID"); }

  if (status == mvactionuploadok)
  {
   if (!json.isNull("LevelGone"))
   {
    inithintpopup("Level Error","This level is no longer available.\n\nPlease create a new level and try again.","","","",wxsize/2f, wysize/2f);
   } else
   {
   if (!json.isNull("LevelID"))
   {
    llid = json.getInt("LevelID");
    EditBoard.LevelID = llid;
    packboard(EditBoard,false);
    gamedata.boardstr = EditBoard.BoardPacked;
    updateeditboardsafterupload();
    savedatafile();
    initeditor(false,true);
    initinfopopupwshare("Success","Your Level was successfully uploaded to the server.\n\nLevels can take up to\n30 minutes to show up online.",gamestatedestinationnone);
   }
   }
  }

  if (status == mvactiondownloadlist)
  {
   networklastjson = json;
   initlistlevel(json);
  }

  if (status == mvactionuploaderror)
  {
   ignoreautosync = true;
  }

  if (status == mvactionnone)
  {
  }

  if (status == mvactionreportreturn)
  {
  }

  if (status == mvactionleveldata)
  {
   json = new JSONObject(listlevelinfodata);
   
   if (json.isNull("LevelData"))
   {
    destroylistentries();
    initlistlevel(networklastjson);
    inithintpopup("Level Error","The requested level is no longer vailable.\n\nPlease try downloading another level.","","","",wxsize/2f, wysize/2f);

    return;
   }


   if (!json.isNull("LevelID")) { DownloadBoard.LevelID = json.getInt("LevelID"); }
   if (!json.isNull("DevCh")) { DownloadBoard.DevChoice = json.getInt("DevCh"); }
   if (!json.isNull("PRLike")) { DownloadBoard.PRLike = json.getInt("PRLike"); }
   if (!json.isNull("LevelData")) { DownloadBoard.BoardPacked = json.getString("LevelData"); }
   if (!json.isNull("HighScores")) { DownloadBoard.HighScores = json.getString("HighScores"); } else { DownloadBoard.HighScores = "{}"; }

   joblevelinfo = new JSONObject(DownloadBoard.BoardPacked);
   joblevelinfo.put("PRLike",DownloadBoard.PRLike);
   DownloadBoard.BoardPacked = joblevelinfo.toString();
   initlistlevelinfo();
  }

  if (status == mvactionpostscorereturn || 
      status == mvactionpostscoremapreturn)
  {
   clearpostscore(networkindex);
   if (gamestate == gamestatelevelfinal)
   {
    if (!json.isNull("HighScores")) { GameBoard.HighScores = json.getString("HighScores"); } else { GameBoard.HighScores = "{}"; }
    updatehighscores(GameBoard);
   }
  }

  if (status == mvactiongettopscoresreturn)
  {
   if (!json.isNull("HighScores")) { DownloadBoard.HighScores = json.getString("HighScores"); } else { DownloadBoard.HighScores = "{}"; }
   showtopscores(DownloadBoard);
  }
  
  if (status == mvactiongettopscoresmapreturn)
  {
   if (!json.isNull("HighScores")) { DownloadBoard.HighScores = json.getString("HighScores"); } else { DownloadBoard.HighScores = "{}"; }
   showtopscoresmap(DownloadBoard);
  }


  if (status == mvactionreturnadmindata)
  {  
   if (!json.isNull("SetAdminMessage")) 
   { 
    AdminMessage = json.getString("SetAdminMessage"); 
    inputundo = AdminMessage;    
   }
  }

  if (status == mvactionrequiredversion)
  {
   ignoreautosync = true;
   initmessage("Update",RequiredVersionString);
  }

  if (status == mvactionpostratingreturn)
  {
   clearpostrating(networkindex);
  }

  if (status == mvactionaccountrestore)
  {
   restoreaccount(data);
  }
  
  if (status == mvactiondailylevel)
  {
   if (!json.isNull("LevelData")) { DownloadBoard.BoardPacked = json.getString("LevelData"); }
   unpackboard(DownloadBoard);
   DownloadBoard.HighScores = "{}";
   initdailylevel();
  }
  
  
  if (gamestate == gamestatewaitfordaily)
  {
   gamestate = gamestatemainmenu;
  }
 }

 private void
 initgetlevel
  (
  int ind
  )
 {
  listlevelinfoxloc = listxloc[ind];
  listlevelinfoyloc = listyloc[ind] + listyloccurrent;
  listlevelinfoindex = ind;

  JSONObject job = new JSONObject();
  job.put("Action",mvactiongetlevel);
  job.put("AID",gamedata.AccountID);
  job.put("Admin",gamedata.Admin);  
  job.put("Source",UnitySource);
  job.put("Account",gamedata.DeviceID);
  job.put("UserName",gamedata.UserName);
  job.put("Email",gamedata.Email);
  job.put("PushID",gamedata.PushID);
  job.put("LevelID",listID[ind]);
  syncednetworkcall(job.toString(),neterrormsggetlistlevel,neterrordestlistlevel,true,true);
 }

 private void
 deactivatelistlevel
  (
  )
 {
  destroylistlevels();
  destroylistentries();
 }

 private void
 destroylistentries
  (
  )
 {
  int i;

  for (i=0; i<listcount;i++) 
  { 
   listactive[i] = false;
   gobjListBox[i,0].name = "ignore";
   UnityEngine.Object.Destroy(gobjListBox[i,0],0f); 
   gobjListBox[i,0] = null;
  }

  listcount = 0;
 }

 private void
 deactivatelistlevelinfo
  (
  )
 {
  if (gobjListLevelInfo != null) { UnityEngine.Object.Destroy(gobjListLevelInfo,0f); gobjListLevelInfo = null; }
 }



 private void
 activatelistlevelinfo
  (
  MVBoard board
  )
 {
  int i;  
  GameObject go;
  TextMesh tm;
  float ftemp1;
  int itemp1,itemp2,itemp3;
  int itemp;
  float fx,fy;
  JSONObject job;

  gobjListLevelInfo = Instantiate(Resources.Load("prefab/List_Levels_Level_Large",typeof(GameObject))) as GameObject;
  gobjListLevelInfo.name = "List_Levels_Level_Large";

  for (i=0;i<4;i++)
  {
   gobjListLevelInfoButton[i,0] = GameObject.Find("List_Levels_Level_Large/Button"+(i+1));
   gobjListLevelInfoButton[i,1] = GameObject.Find("List_Levels_Level_Large/Button"+(i+1)+"/HL");
  }
  for (i=0;i<4;i++)
  {
   gobjListLevelInfoButton[i,0].SetActive(true);
   gobjListLevelInfoButton[i,1].SetActive(false);
  }

  gobjFadeMisc = GameObject.Find("List_Levels_Level_Large/Fade");
  gobjFadeMisc.SetActive(false);

  GameObject.Find("List_Levels_Level_Large/Button_MoreBy/HL").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Report/HL").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Scores/HL").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Warn/HL").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Ban/HL").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Clear/HL").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Delete/HL").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Warn").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Ban").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Clear").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Delete").SetActive(false);

  GameObject.Find("List_Levels_Level_Large/Editor_Choice").SetActive(false);
  GameObject.Find("List_Levels_Level_Large/Button_Share/HL").SetActive(false);

  go = GameObject.Find("List_Levels_Level_Large/LevelName_Text");
  tm = go.GetComponent<TextMesh>();
  tm.text = DownloadBoard.Name;

  go = GameObject.Find("List_Levels_Level_Large/LevelMoves_Text");
  tm = go.GetComponent<TextMesh>();
  tm.text = ""+DownloadBoard.Moves;

  go = GameObject.Find("List_Levels_Level_Large/Creator");
  tm = go.GetComponent<TextMesh>();
  tm.text = ""+DownloadBoard.CreatorName;

  go = GameObject.Find("List_Levels_Level_Large/Description");
  tm = go.GetComponent<TextMesh>();
  tm.text = getformatstring(tm,DownloadBoard.Description,gobjListLevelInfo.GetComponent<Renderer>().bounds.size.x*0.65f); 

  if (board.RemixFromLID == 0)
  {
   GameObject.Find("List_Levels_Level_Large/Text2").SetActive(false);
   GameObject.Find("List_Levels_Level_Large/Remix").SetActive(false);
  } else
  {
   go = GameObject.Find("List_Levels_Level_Large/Remix");
   tm = go.GetComponent<TextMesh>();
   tm.text = ""+DownloadBoard.RemixFromName;
  }

  go = GameObject.Find("List_Levels_Level_Large/LevelIcon");
  go.GetComponent<SpriteRenderer>().sprite = spriteboardtypeicons[DownloadBoard.Type];

  fx = 0f;
  fx -= gobjListLevelInfo.GetComponent<Renderer>().bounds.size.x/2f;   
  fx += 278f;
  fy = 0f;
  fy += gobjListLevelInfo.GetComponent<Renderer>().bounds.size.y/2f;   
  fy -= 210f;
  fy -= 110f;
  go = GameObject.Find("List_Levels_Level_Large/Thumb_Outline");
  go.transform.position = new Vector3(fx,fy,-3f);

  for (int y=0;y<11;y++)
  {
   for (int x=0;x<11;x++)
   {
    if (board.Spots[x,y].wall==wallisopen)
    {
     fx = 0f;
     fx -= gobjListLevelInfo.GetComponent<Renderer>().bounds.size.x/2f;   
     fx += 168+x*soundidexpandwax;
     fy = 0f;
     fy += gobjListLevelInfo.GetComponent<Renderer>().bounds.size.y/2f;   
     fy -= 210f;
     fy -= y*soundidexpandwax;

     itemp1 = (x+y)%2;
     if (itemp1 == 0) 
     { 
      go = Instantiate(Resources.Load("prefab/Thumb_tile1",typeof(GameObject))) as GameObject;
     } else
     {
      go = Instantiate(Resources.Load("prefab/Thumb_tile2",typeof(GameObject))) as GameObject;
     }
     go.transform.SetParent(gobjListLevelInfo.transform);
     go.transform.position = new Vector3(fx,fy,-5f);    
    }
   }
  }

  itemp = board.Difficulty;
  for (int f=1;f<6;f++)
  {
   go = GameObject.Find("List_Levels_Level_Large/Difficulty/Pin"+f);  
   if (itemp < f) { go.SetActive(false); }
  }
    
  ftemp1 = board.PRLike;
  itemp1 = (int)ftemp1;
  itemp2 = itemp1 / 10;
  itemp3 = itemp1 % 10;
  for (int f=1;f<6;f++)
  {
   go = GameObject.Find("List_Levels_Level_Large/Rating_Stars/Star_"+f);
   if (itemp2 < f) { go.SetActive(false); }

   go = GameObject.Find("List_Levels_Level_Large/Rating_Stars/Star_"+f+"_Half");
   if (itemp2 == f-1)
   {
    if (itemp3 < 5) 
    {
     go.SetActive(false); 
    } else
    {
     go.SetActive(true);
    }
   } else
   {
    go.SetActive(false);
   }
  }

  if (DownloadBoard.HighScores.Length < 5) { DownloadBoard.HighScores = "{}"; }
  job = new JSONObject(DownloadBoard.HighScores);

  if (!job.isNull("Name0"))
  {
   go = GameObject.Find("List_Levels_Level_Large/High_Score/Name");
   tm = go.GetComponent<TextMesh>();
   tm.text = job.getString("Name0");
   go = GameObject.Find("List_Levels_Level_Large/High_Score/Score");
   tm = go.GetComponent<TextMesh>();
   itemp = job.getInt("Score0");
   tm.text = itemp.ToString("#,#");
  } else
  {
   go = GameObject.Find("List_Levels_Level_Large/High_Score");
   go.SetActive(false);
  }


  convertscreentodisplayxy(listlevelinfoxloc,listlevelinfoyloc,1f);
  gobjListLevelInfo.transform.position = new Vector3(convx,convy,listlevelinfolayer);
  gobjListLevelInfo.transform.localScale = new Vector3(listlevelinfoscalex,listlevelinfoscaley,1f);

  checkcontextpopup(tutorialcontextplayeditsave,false);
 }

 private void
 draglist
  (
  float dist
  )
 {
  int i;
  float ftemp1;
  int itemp1;

  itemp1 = listcount / 2;
  itemp1 += listcount & 1;

  if (listcount < 7) { return; }

  listyloccurrent += dist;
  if (listyloccurrent > 0) { listyloccurrent = 0; }
  ftemp1 = itemp1 * listyloclevelsize;

  ftemp1 -= 3f * listyloclevelsize;

  if (listyloccurrent < -ftemp1) { listyloccurrent = -ftemp1; } 

  for (i=0;i<listcount;i++)
  {
   listboxbuttony1[i] = listyloc[i] - gobjListBox[i,0].GetComponent<Renderer>().bounds.size.y/2f + listyloccurrent;
   listboxbuttony2[i] = listyloc[i] + gobjListBox[i,0].GetComponent<Renderer>().bounds.size.y/2f + listyloccurrent;
  
   convertscreentodisplayxy(listxloc[i],listyloc[i]+listyloccurrent,1f);
   gobjListBox[i,0].transform.position = new Vector3(convx,convy,listlevellayer);
  }

 }

 private void
 touchboard
  (
  MVBoard board
  )
 {
  board.Touched = true;
  board.Completed = false;
 }




 private void
 touchboardnoedit
  (
  MVBoard board
  )
 {
  TextMesh tm;
  GameObject go;

  board.Touched = true;

  go = GameObject.Find("Editor_Info/editor_button"+editoroptionbuttonupload+"/Text");
  tm = go.GetComponent<TextMesh>();

  if (board.LevelID == 0)
  {
   tm.text = "UPLOAD";
  } else
  {
   tm.text = "UPDATE";
  }
   
  if (board.Completed && board.Touched)
  {
   tm.GetComponent<Renderer>().material.color = new Color(1f,1f,1f,1f);
  } else
  {
   tm.GetComponent<Renderer>().material.color = new Color(1f,1f,1f,0.35f);
  }
 }

 private void
 createtransformsnakeUD2
  (
  MVBoard board,
  int tx,
  int ty
  )
 {
  board.Spots[tx,ty].transformalpha = 0.1f;
  board.Spots[tx,ty].transformscale = 1f;
  board.Spots[tx,ty].transformoffset = itemtypetransformsnakeLRUD2dist * 3f;

  int tind = 0;
  if (board.Spots[tx,ty].gobjTransform[tind] == null) 
  { 
   board.Spots[tx,ty].gobjTransform[tind] = new GameObject(); 
   board.Spots[tx,ty].gobjTransform[tind].name = "Transform"; 
   board.Spots[tx,ty].gobjTransform[tind].AddComponent<SpriteRenderer>();
   board.Spots[tx,ty].gobjTransform[tind].GetComponent<SpriteRenderer>().sprite = new Sprite();
  }

  board.Spots[tx,ty].gobjTransform[tind].GetComponent<SpriteRenderer>().sprite = spritesnake;
  convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc-board.Spots[tx,ty].transformoffset,1f);
  board.Spots[tx,ty].gobjTransform[tind].transform.position = new Vector3(convx,convy,transformlayer);
  board.Spots[tx,ty].gobjTransform[tind].transform.localScale = new Vector3(board.Spots[tx,ty].transformscale,board.Spots[tx,ty].transformscale,1f);
  board.Spots[tx,ty].gobjTransform[tind].GetComponent<Renderer>().material.color = new Color(1f,1f,1f,board.Spots[tx,ty].transformalpha);
  board.Spots[tx,ty].gobjTransform[tind].transform.localRotation = Quaternion.identity;
  board.Spots[tx,ty].gobjTransform[tind].transform.Rotate(0f,0f,180f);
  board.Spots[tx,ty].gobjTransform[tind].SetActive(true);

  tind = 1;
  if (board.Spots[tx,ty].gobjTransform[tind] == null) 
  { 
   board.Spots[tx,ty].gobjTransform[tind] = new GameObject(); 
   board.Spots[tx,ty].gobjTransform[tind].name = "Transform"; 
   board.Spots[tx,ty].gobjTransform[tind].AddComponent<SpriteRenderer>();
   board.Spots[tx,ty].gobjTransform[tind].GetComponent<SpriteRenderer>().sprite = new Sprite();
  }

  board.Spots[tx,ty].gobjTransform[tind].GetComponent<SpriteRenderer>().sprite = spritesnake;
  convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc+board.Spots[tx,ty].transformoffset,1f);
  board.Spots[tx,ty].gobjTransform[tind].transform.position = new Vector3(convx,convy,transformlayer);
  board.Spots[tx,ty].gobjTransform[tind].transform.localScale = new Vector3(board.Spots[tx,ty].transformscale,board.Spots[tx,ty].transformscale,1f);
  board.Spots[tx,ty].gobjTransform[tind].GetComponent<Renderer>().material.color = new Color(1f,1f,1f,board.Spots[tx,ty].transformalpha);
  board.Spots[tx,ty].gobjTransform[tind].transform.localRotation = Quaternion.identity;
  board.Spots[tx,ty].gobjTransform[tind].transform.Rotate(0f,0f,0f);
  board.Spots[tx,ty].gobjTransform[tind].SetActive(true);
 }

 private void
 createtransformsnakeUD3
  (
  MVBoard board,
  int tx,
  int ty
  )
 {
  board.Spots[tx,ty].status = piecetransformsnakeUD3;
  board.Spots[tx,ty].timer = itemtypetransformsnakeLRUD3time;
  board.Spots[tx,ty].gobjTransform[0].SetActive(false);
  board.Spots[tx,ty].gobjTransform[1].SetActive(false);

  board.Spots[tx,ty].transformalpha = 1f;
  board.Spots[tx,ty].transformscale = 1f;
  board.Spots[tx,ty].transformoffset = 0f;
  board.Spots[tx,ty].transformframe = 0f;

  board.Spots[tx,ty].gobjTransform[0].GetComponent<SpriteRenderer>().sprite = spritesnakeformUD[(int)board.Spots[tx,ty].transformframe];
  convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,1f);
  board.Spots[tx,ty].gobjTransform[0].transform.position = new Vector3(convx,convy,transformlayer);
  board.Spots[tx,ty].gobjTransform[0].transform.localScale = new Vector3(1f,1f,1f);
  board.Spots[tx,ty].gobjTransform[0].GetComponent<Renderer>().material.color = new Color(1f,1f,1f,1f);
  board.Spots[tx,ty].gobjTransform[0].transform.localRotation = Quaternion.identity;
  board.Spots[tx,ty].gobjTransform[0].transform.Rotate(0f,0f,0f);
  board.Spots[tx,ty].gobjTransform[0].SetActive(true);
 }

 private void
 handletransformsnakeUD3
  (
  MVBoard board,
  int tx,
  int ty
  )
 {
  board.Spots[tx,ty].timer -= Time.deltaTime;
  if (board.Spots[tx,ty].timer < 0)
  {
   board.Spots[tx,ty].timer = itemtypetransformsnakeLRUD3time;
   board.Spots[tx,ty].transformframe++;
   if (board.Spots[tx,ty].transformframe >= snakesformUDframes)
   {
    board.Spots[tx,ty].status = pieceidle;
    board.Spots[tx,ty].itemtype = itemtypelineUD;
    board.Spots[tx,ty].itemplus = itempluslineUD;
    setpiecetexture(board,tx,ty,board.Spots[tx,ty].item + board.Spots[tx,ty].itemplus,0,true);
    board.Spots[tx,ty].gobjTransform[0].SetActive(false);
    return;
   }
   board.Spots[tx,ty].gobjTransform[0].GetComponent<SpriteRenderer>().sprite = spritesnakeformUD[(int)board.Spots[tx,ty].transformframe];    
  }

 }

 private void
 handletransformsnakeUD2
  (
  MVBoard board,
  int tx,
  int ty
  )
 {
  int tind;

  board.Spots[tx,ty].scale += 1f /  itemtypetransformsnakeLRUD2time * Time.deltaTime;
  if (board.Spots[tx,ty].scale > 1f) { board.Spots[tx,ty].scale = 1f; }

  board.Spots[tx,ty].transformalpha += 0.9f / itemtypetransformsnakeLRUD2time * Time.deltaTime;
  if (board.Spots[tx,ty].transformalpha > 1f) { board.Spots[tx,ty].transformalpha = 1f; }

  board.Spots[tx,ty].transformscale -= 0.5f / itemtypetransformsnakeLRUD2time * Time.deltaTime;
  if (board.Spots[tx,ty].transformscale < 0.5f) { board.Spots[tx,ty].transformscale = 0.5f; }

  board.Spots[tx,ty].transformoffset -= itemtypetransformsnakeLRUD2dist * 3f / itemtypetransformsnakeLRUD2time * Time.deltaTime;
  if (board.Spots[tx,ty].transformoffset < 0) 
  { 
   board.Spots[tx,ty].transformoffset = 0; 
   createtransformsnakeUD3(board,tx,ty);
   return;  
  }

  tind = 0;
  convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc-board.Spots[tx,ty].transformoffset,1f);
  board.Spots[tx,ty].gobjTransform[tind].transform.position = new Vector3(convx,convy,transformlayer);
  board.Spots[tx,ty].gobjTransform[tind].transform.localScale = new Vector3(board.Spots[tx,ty].transformscale,board.Spots[tx,ty].transformscale,1f);
  board.Spots[tx,ty].gobjTransform[tind].GetComponent<Renderer>().material.color = new Color(1f,1f,1f,board.Spots[tx,ty].transformalpha);
  tind = 1;
  convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc+board.Spots[tx,ty].transformoffset,1f);
  board.Spots[tx,ty].gobjTransform[tind].transform.position = new Vector3(convx,convy,transformlayer);
  board.Spots[tx,ty].gobjTransform[tind].transform.localScale = new Vector3(board.Spots[tx,ty].transformscale,board.Spots[tx,ty].transformscale,1f);
  board.Spots[tx,ty].gobjTransform[tind].GetComponent<Renderer>().material.color = new Color(1f,1f,1f,board.Spots[tx,ty].transformalpha);

 }

 private void
 createtransformsnakeLR2
  (
  MVBoard board,
  int tx,
  int ty
  )
 {
  board.Spots[tx,ty].transformalpha = 0.1f;
  board.Spots[tx,ty].transformscale = 1f;
  board.Spots[tx,ty].transformoffset = itemtypetransformsnakeLRUD2dist * 3f;

  int tind = 0;
  if (board.Spots[tx,ty].gobjTransform[tind] == null) 
  { 
   board.Spots[tx,ty].gobjTransform[tind] = new GameObject(); 
   board.Spots[tx,ty].gobjTransform[tind].name = "Transform"; 
   board.Spots[tx,ty].gobjTransform[tind].AddComponent<SpriteRenderer>();
   board.Spots[tx,ty].gobjTransform[tind].GetComponent<SpriteRenderer>().sprite = new Sprite();
  }

  board.Spots[tx,ty].gobjTransform[tind].GetComponent<SpriteRenderer>().sprite = spritesnake;
  convertscreentodisplayxy(board.Spots[tx,ty].scrxloc-board.Spots[tx,ty].transformoffset,board.Spots[tx,ty].scryloc,1f);
  board.Spots[tx,ty].gobjTransform[tind].transform.position = new Vector3(convx,convy,transformlayer);
  board.Spots[tx,ty].gobjTransform[tind].transform.localScale = new Vector3(board.Spots[tx,ty].transformscale,board.Spots[tx,ty].transformscale,1f);
  board.Spots[tx,ty].gobjTransform[tind].GetComponent<Renderer>().material.color = new Color(1f,1f,1f,board.Spots[tx,ty].transformalpha);
  board.Spots[tx,ty].gobjTransform[tind].transform.localRotation = Quaternion.identity;
  board.Spots[tx,ty].gobjTransform[tind].transform.Rotate(0f,0f,270f);
  board.Spots[tx,ty].gobjTransform[tind].SetActive(true);

  tind = 1;
  if (board.Spots[tx,ty].gobjTransform[tind] == null) 
  { 
   board.Spots[tx,ty].gobjTransform[tind] = new GameObject(); 
   board.Spots[tx,ty].gobjTransform[tind].name = "Transform"; 
   board.Spots[tx,ty].gobjTransform[tind].AddComponent<SpriteRenderer>();
   board.Spots[tx,ty].gobjTransform[tind].GetComponent<SpriteRenderer>().sprite = new Sprite();
  }

  board.Spots[tx,ty].gobjTransform[tind].GetComponent<SpriteRenderer>().sprite = spritesnake;
  convertscreentodisplayxy(board.Spots[tx,ty].scrxloc+board.Spots[tx,ty].transformoffset,board.Spots[tx,ty].scryloc,1f);
  board.Spots[tx,ty].gobjTransform[tind].transform.position = new Vector3(convx,convy,transformlayer);
  board.Spots[tx,ty].gobjTransform[tind].transform.localScale = new Vector3(board.Spots[tx,ty].transformscale,board.Spots[tx,ty].transformscale,1f);
  board.Spots[tx,ty].gobjTransform[tind].GetComponent<Renderer>().material.color = new Color(1f,1f,1f,board.Spots[tx,ty].transformalpha);
  board.Spots[tx,ty].gobjTransform[tind].transform.localRotation = Quaternion.identity;
  board.Spots[tx,ty].gobjTransform[tind].transform.Rotate(0f,0f,90f);
  board.Spots[tx,ty].gobjTransform[tind].SetActive(true);
 }

 private void
 createtransformsnakeLR3
  (
  MVBoard board,
  int tx,
  int ty
  )
 {
  board.Spots[tx,ty].status = piecetransformsnakeLR3;
  board.Spots[tx,ty].timer = itemtypetransformsnakeLRUD3time;
  board.Spots[tx,ty].gobjTransform[0].SetActive(false);
  board.Spots[tx,ty].gobjTransform[1].SetActive(false);

  board.Spots[tx,ty].transformalpha = 1f;
  board.Spots[tx,ty].transformscale = 1f;
  board.Spots[tx,ty].transformoffset = 0f;
  board.Spots[tx,ty].transformframe = 0f;

  board.Spots[tx,ty].gobjTransform[0].GetComponent<SpriteRenderer>().sprite = spritesnakeformLR[(int)board.Spots[tx,ty].transformframe];
  convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,1f);
  board.Spots[tx,ty].gobjTransform[0].transform.position = new Vector3(convx,convy,transformlayer);
  board.Spots[tx,ty].gobjTransform[0].transform.localScale = new Vector3(1f,1f,1f);
  board.Spots[tx,ty].gobjTransform[0].GetComponent<Renderer>().material.color = new Color(1f,1f,1f,1f);
  board.Spots[tx,ty].gobjTransform[0].transform.localRotation = Quaternion.identity;
  board.Spots[tx,ty].gobjTransform[0].transform.Rotate(0f,0f,0f);
  board.Spots[tx,ty].gobjTransform[0].SetActive(true);
 }
}
