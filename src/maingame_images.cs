/*
 * Loads every texture the game draws and turns each one into a Sprite, all in one guarded pass.
 * After the first call, later calls skip the work because alreadyinit is set to true at the end.
 * Most groups follow one pattern: fill a texture array slot by slot from Resources, then walk that
 * array and create a sprite in the same slot of a parallel sprite array, skipping null slots so
 * they stay null. Animation strips are cut into equal-width column frames. The pass also builds
 * hidden scene objects for the background, fade, intro text and intro splash, and places two of
 * them through convertscreentodisplayxy, whose result is read back from the shared convx and convy
 * fields right after each call.
 */
using UnityEngine;
using System.IO;
using Facebook.Unity;

using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public partial class maingame : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Sets up every texture, sprite and helper scene object used for drawing. In each array group
    /// a texture and its sprite share an index, so moving a file to another slot moves its sprite
    /// with it. Calling the method again does nothing, because all the work sits inside the
    /// alreadyinit check.
    /// </summary>
    public void loadstockimages()
    {
        // The guard means assets, sprites and scene objects are made only on the first call.
        // Without it, each call would instantiate another TutorialMark and build new Background,
        // Fade and intro objects, leaving duplicates in the scene.
        if (alreadyinit == false)
        {
            // Seeds the table at 1 so that each later entry is double the one before, giving
            // powerstable[x] = 2 to the power x; for example powerstable[4] = 16 after four
            // doublings.
            powerstable[0] = 1;
            // Starts at 1 because each step reads the previous entry; the loop fills slots 1
            // through 31.
            for (int x = 1; x < 32; x++)
            {
                // For x = 1 this reads entry 0, so the seed above must be written before the loop
                // runs.
                powerstable[x] = powerstable[x - 1] * 2;
            }
            // Clones the TutorialMark prefab from Resources into the scene. Instantiate makes a
            // fresh copy each time, so the guard above keeps this to one copy, and the name set
            // next replaces the default clone name.
            gobjTutorialMark = Instantiate(Resources.Load("prefab/TutorialMark", typeof(GameObject))) as GameObject;
            gobjTutorialMark.name = "TutorialMark";
            // Created inactive, so it neither renders nor runs its components until something
            // activates it.
            gobjTutorialMark.SetActive(false);

            // Lays out the piece textures in four blocks of eight, one entry per potion color in
            // each block: plain at 0–7, horizontal snakes at 8–15, vertical snakes at 16–23 and
            // skull at 24–31. A slot is block × 8 + color, so color 3 with vertical snakes lands
            // at 16 + 3 = 19.
            for (int x = 0; x < 8; x++)
            {
                // The plain potion texture for color x is named exactly by potioncolors[x].
                texturepieces[x] = Resources.Load(potioncolors[x], typeof(Texture2D)) as Texture2D;
                // Each variant's file name is the plain name plus a suffix, so every color needs
                // all four files or its variant slots stay null and get no sprite.
                texturepieces[8 + x] = Resources.Load(potioncolors[x] + "_snakes_hor", typeof(Texture2D)) as Texture2D;
                texturepieces[16 + x] = Resources.Load(potioncolors[x] + "_snakes_vert", typeof(Texture2D)) as Texture2D;
                texturepieces[24 + x] = Resources.Load(potioncolors[x] + "_skull", typeof(Texture2D)) as Texture2D;
            }
            // The remaining item textures go into slots named by item constants rather than
            // literals. Their values decide where each texture lands, so any constant that fell in
            // 0–31 would overwrite a potion slot loaded above.
            texturepieces[itemspecial1] = Resources.Load("testitem_destroyer", typeof(Texture2D)) as Texture2D;
            texturepieces[itemempty] = Resources.Load("testitem_empty", typeof(Texture2D)) as Texture2D;
            texturepieces[itempoison] = Resources.Load("testitem_poison", typeof(Texture2D)) as Texture2D;
            texturepieces[itempin] = Resources.Load("testitem_cursedpin", typeof(Texture2D)) as Texture2D;
            texturepieces[itemspecial2] = Resources.Load("testitem_colorchanger_new", typeof(Texture2D)) as Texture2D;
            // The hidden-item slot uses the first charm image; the glowing charm variants are kept
            // in their own arrays further down.
            texturepieces[itemHidden] = Resources.Load("charm01", typeof(Texture2D)) as Texture2D;

            // Walks the whole array rather than only the slots just set. Any index never assigned,
            // or whose file failed to load, stays null, because Resources.Load gives null and the
            // as cast keeps it null. Such a slot is skipped and keeps a null sprite instead of
            // throwing.
            for (int x = 0; x < texturepieces.Length; x++)
            {
                // The rect spans from pixel 0,0 to the texture's own width and height, so each
                // sprite shows the whole image; a 128 by 128 texture yields a 128 by 128 sprite
                // with its pivot at the center.
                if (texturepieces[x] != null) spritepieces[x] = Sprite.Create(texturepieces[x], new Rect(0, 0, texturepieces[x].width, texturepieces[x].height), new Vector2(0.5f, 0.5f));
            }

            // Grid tile textures by kind: 0–1 the dark and light floor tiles, 2–5 edges, 6–9 inner
            // corners, 10–16 inner square pieces and 17–20 outer corners. The assignments below
            // are not in index order, so match a file to its slot by the index, not by the line's
            // position.
            texturegrid[0] = Resources.Load("tile_dark2", typeof(Texture2D)) as Texture2D;
            texturegrid[1] = Resources.Load("tile_light2", typeof(Texture2D)) as Texture2D;

            texturegrid[2] = Resources.Load("tile_edge_left", typeof(Texture2D)) as Texture2D;
            texturegrid[3] = Resources.Load("tile_edge_right", typeof(Texture2D)) as Texture2D;
            texturegrid[4] = Resources.Load("tile_edge_bottom", typeof(Texture2D)) as Texture2D;
            texturegrid[5] = Resources.Load("tile_edge_top", typeof(Texture2D)) as Texture2D;

            texturegrid[6] = Resources.Load("tile_corner_in_dark_bottomright", typeof(Texture2D)) as Texture2D;
            texturegrid[7] = Resources.Load("tile_corner_in_dark_bottomleft", typeof(Texture2D)) as Texture2D;
            texturegrid[8] = Resources.Load("tile_corner_in_dark_topright", typeof(Texture2D)) as Texture2D;
            texturegrid[9] = Resources.Load("tile_corner_in_dark_topleft", typeof(Texture2D)) as Texture2D;

            // Slots 12–15 are set out of order: bottom is 13, top 12, left 15 and right 14.
            texturegrid[13] = Resources.Load("tile_square_in_bottom_dark", typeof(Texture2D)) as Texture2D;
            texturegrid[12] = Resources.Load("tile_square_in_top_dark", typeof(Texture2D)) as Texture2D;
            texturegrid[15] = Resources.Load("tile_square_in_left_dark", typeof(Texture2D)) as Texture2D;
            texturegrid[14] = Resources.Load("tile_square_in_right_dark", typeof(Texture2D)) as Texture2D;
            texturegrid[16] = Resources.Load("tile_square_in_dark", typeof(Texture2D)) as Texture2D;

            // Here too the horizontal piece takes 11 and the vertical piece 10, the reverse of
            // their line order.
            texturegrid[11] = Resources.Load("tile_square_in_middle_hor", typeof(Texture2D)) as Texture2D;
            texturegrid[10] = Resources.Load("tile_square_in_middle_vertical", typeof(Texture2D)) as Texture2D;

            texturegrid[17] = Resources.Load("tile_corner_out_bottomright", typeof(Texture2D)) as Texture2D;
            texturegrid[18] = Resources.Load("tile_corner_out_bottomleft", typeof(Texture2D)) as Texture2D;
            texturegrid[19] = Resources.Load("tile_corner_out_topright", typeof(Texture2D)) as Texture2D;
            texturegrid[20] = Resources.Load("tile_corner_out_topleft", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < texturegrid.Length; x++)
            {
                // Same null-skipping conversion as for the pieces, so any grid slot not assigned
                // above gets no sprite.
                if (texturegrid[x] != null) spritegrid[x] = Sprite.Create(texturegrid[x], new Rect(0, 0, texturegrid[x].width, texturegrid[x].height), new Vector2(0.5f, 0.5f));
            }

            // Runs initboardspots once for each of the three boards, and only during this
            // first-time pass.
            initboardspots(GameBoard);
            initboardspots(EditBoard);
            initboardspots(DownloadBoard);

            // Scratch rectangle and pivot reused for each hand-built scene sprite below; each use
            // sets both before reading them.
            Rect rectQuad;
            Vector2 pivotPoint;

            // Board-type icons, one per board-type index. Slots 0 and 1 both load the cancel icon,
            // so those two type values show the same picture.
            textureboardtypeicons[0] = Resources.Load("editoricon_cancel", typeof(Texture2D)) as Texture2D;
            textureboardtypeicons[1] = Resources.Load("editoricon_cancel", typeof(Texture2D)) as Texture2D;
            textureboardtypeicons[2] = Resources.Load("editoricon_mojo", typeof(Texture2D)) as Texture2D;
            textureboardtypeicons[3] = Resources.Load("editoricon_doll", typeof(Texture2D)) as Texture2D;
            textureboardtypeicons[4] = Resources.Load("editoricon_web", typeof(Texture2D)) as Texture2D;
            textureboardtypeicons[5] = Resources.Load("editoricon_spirit", typeof(Texture2D)) as Texture2D;
            textureboardtypeicons[6] = Resources.Load("editoricon_pin", typeof(Texture2D)) as Texture2D;
            textureboardtypeicons[7] = Resources.Load("editoricon_bossdoll", typeof(Texture2D)) as Texture2D;
            textureboardtypeicons[8] = Resources.Load("editoricon_potiondestroy", typeof(Texture2D)) as Texture2D;
            textureboardtypeicons[9] = Resources.Load("editoricon_burlap", typeof(Texture2D)) as Texture2D;
            textureboardtypeicons[10] = Resources.Load("editoricon_candles", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < textureboardtypeicons.Length; x++)
            {
                if (textureboardtypeicons[x] != null) spriteboardtypeicons[x] = Sprite.Create(textureboardtypeicons[x], new Rect(0, 0, textureboardtypeicons[x].width, textureboardtypeicons[x].height), new Vector2(0.5f, 0.5f));
            }

            // A map-view variant for each board-type slot, parallel to the icons above; slots 0, 1
            // and 9 all use the burlap map image.
            textureboardtypeiconsmap[0] = Resources.Load("editoricon_burlap_map", typeof(Texture2D)) as Texture2D;
            textureboardtypeiconsmap[1] = Resources.Load("editoricon_burlap_map", typeof(Texture2D)) as Texture2D;
            textureboardtypeiconsmap[2] = Resources.Load("editoricon_mojo_map", typeof(Texture2D)) as Texture2D;
            textureboardtypeiconsmap[3] = Resources.Load("editoricon_doll_map", typeof(Texture2D)) as Texture2D;
            textureboardtypeiconsmap[4] = Resources.Load("editoricon_web_map", typeof(Texture2D)) as Texture2D;
            textureboardtypeiconsmap[5] = Resources.Load("editoricon_spirit_map", typeof(Texture2D)) as Texture2D;
            textureboardtypeiconsmap[6] = Resources.Load("editoricon_pin_map", typeof(Texture2D)) as Texture2D;
            textureboardtypeiconsmap[7] = Resources.Load("editoricon_bossdoll_map", typeof(Texture2D)) as Texture2D;
            textureboardtypeiconsmap[8] = Resources.Load("editoricon_potiondestroy_map", typeof(Texture2D)) as Texture2D;
            textureboardtypeiconsmap[9] = Resources.Load("editoricon_burlap_map", typeof(Texture2D)) as Texture2D;
            textureboardtypeiconsmap[10] = Resources.Load("editoricon_candles_map", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < textureboardtypeicons.Length; x++)
            {
                // Builds each map sprite in the same slot as its map texture, skipping empty
                // slots.
                if (textureboardtypeiconsmap[x] != null) spriteboardtypeiconsmap[x] = Sprite.Create(textureboardtypeiconsmap[x], new Rect(0, 0, textureboardtypeiconsmap[x].width, textureboardtypeiconsmap[x].height), new Vector2(0.5f, 0.5f));
            }

            // Only textures are loaded for the four network icons; no sprites are made for them
            // here.
            texturenetworkicon[0] = Resources.Load("network1", typeof(Texture2D)) as Texture2D;
            texturenetworkicon[1] = Resources.Load("network2", typeof(Texture2D)) as Texture2D;
            texturenetworkicon[2] = Resources.Load("network3", typeof(Texture2D)) as Texture2D;
            texturenetworkicon[3] = Resources.Load("network4", typeof(Texture2D)) as Texture2D;

            // The background is a new GameObject with a SpriteRenderer showing the whole bg
            // texture. There is no null check here, so if the texture does not load, reading its
            // width throws. That ends the method before later assets load and before alreadyinit
            // is set.
            texturebg = Resources.Load("bg", typeof(Texture2D)) as Texture2D;
            gobjBG = new GameObject();
            gobjBG.name = "Background";
            gobjBG.AddComponent<SpriteRenderer>();
            // The empty Sprite assigned here is only a placeholder; the real sprite set three
            // lines later replaces it.
            gobjBG.GetComponent<SpriteRenderer>().sprite = new Sprite();
            // Pivot (0,1) is the sprite's top-left corner, so placing the object at the converted
            // screen origin lines up the image's top-left corner with that point.
            pivotPoint = new Vector2(0f, 1f);
            rectQuad = new Rect(0, 0, texturebg.width, texturebg.height);
            gobjBG.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texturebg, rectQuad, pivotPoint);
            // The converted point is read back from convx and convy on the next line, so this call
            // must come right before that read, with no other conversion in between.
            convertscreentodisplayxy(0, 0, 1);
            // Depth comes from bglayer; the fade and splash objects take their depth from their
            // own layer values.
            gobjBG.transform.position = new Vector3(convx, convy, bglayer);
            gobjBG.transform.localScale = new Vector3(1, 1, 1);
            gobjBG.SetActive(false);

            // A fade overlay built from a black texture, with a centered pivot. It is placed at
            // the world origin rather than at a converted screen point, and like the background it
            // throws if its texture does not load.
            texturefade = Resources.Load("blacktexture", typeof(Texture2D)) as Texture2D;
            gobjFade = new GameObject();
            gobjFade.name = "Fade";
            gobjFade.AddComponent<SpriteRenderer>();
            gobjFade.GetComponent<SpriteRenderer>().sprite = new Sprite();
            pivotPoint = new Vector2(0.5f, 0.5f);
            rectQuad = new Rect(0, 0, texturefade.width, texturefade.height);
            gobjFade.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texturefade, rectQuad, pivotPoint);
            // With no screen conversion, the fade sits at world x and y of 0, with its depth taken
            // from fadelayer.
            gobjFade.transform.position = new Vector3(0, 0, fadelayer);
            gobjFade.transform.localScale = new Vector3(1, 1, 1);
            gobjFade.SetActive(false);

            // These five textures are used without null checks, so a texture that fails to load
            // throws at the Sprite.Create calls below.
            texturesnake = Resources.Load("spiritsnake_up", typeof(Texture2D)) as Texture2D;
            textureskull = Resources.Load("spiritskull", typeof(Texture2D)) as Texture2D;
            texturesnakeformUD = Resources.Load("snakebottleform_vertical", typeof(Texture2D)) as Texture2D;
            texturesnakeformLR = Resources.Load("snakebottleform_horizontal", typeof(Texture2D)) as Texture2D;
            textureskullform = Resources.Load("skullform", typeof(Texture2D)) as Texture2D;

            // The snake and skull sprites use the full texture with a centered pivot.
            spritesnake = Sprite.Create(texturesnake, new Rect(0, 0, texturesnake.width, texturesnake.height), new Vector2(0.5f, 0.5f));
            spriteskull = Sprite.Create(textureskull, new Rect(0, 0, textureskull.width, textureskull.height), new Vector2(0.5f, 0.5f));

            // Cuts the vertical snake texture into snakesformUDframes equal columns, left to
            // right, and frame x starts at width / frames × x. With a 640-pixel strip and 8
            // frames, each frame is 80 wide and frame 3 starts at 240. The frame count must match
            // the image, or frames will straddle the drawn cells.
            for (int x = 0; x < snakesformUDframes; x++)
            {
                // The rect's y is 0 and its height is the full texture height, so each frame is a
                // full-height column.
                spritesnakeformUD[x] = Sprite.Create(texturesnakeformUD, new Rect(texturesnakeformUD.width / snakesformUDframes * x, 0, texturesnakeformUD.width / snakesformUDframes, texturesnakeformUD.height), new Vector2(0.5f, 0.5f));
            }
            // Same column split for the horizontal snake strip, using snakesformLRframes.
            for (int x = 0; x < snakesformLRframes; x++)
            {
                spritesnakeformLR[x] = Sprite.Create(texturesnakeformLR, new Rect(texturesnakeformLR.width / snakesformLRframes * x, 0, texturesnakeformLR.width / snakesformLRframes, texturesnakeformLR.height), new Vector2(0.5f, 0.5f));
            }
            // Same split for the skull strip, using snakesformskullframes.
            for (int x = 0; x < snakesformskullframes; x++)
            {
                spriteskullform[x] = Sprite.Create(textureskullform, new Rect(textureskullform.width / snakesformskullframes * x, 0, textureskullform.width / snakesformskullframes, textureskullform.height), new Vector2(0.5f, 0.5f));
            }

            // Timer digit textures where the slot number is the digit shown, so each decimal digit
            // of a number can be used directly as an index.
            texturedigits[0] = Resources.Load("timer_digit_0", typeof(Texture2D)) as Texture2D;
            texturedigits[1] = Resources.Load("timer_digit_1", typeof(Texture2D)) as Texture2D;
            texturedigits[2] = Resources.Load("timer_digit_2", typeof(Texture2D)) as Texture2D;
            texturedigits[3] = Resources.Load("timer_digit_3", typeof(Texture2D)) as Texture2D;
            texturedigits[4] = Resources.Load("timer_digit_4", typeof(Texture2D)) as Texture2D;
            texturedigits[5] = Resources.Load("timer_digit_5", typeof(Texture2D)) as Texture2D;
            texturedigits[6] = Resources.Load("timer_digit_6", typeof(Texture2D)) as Texture2D;
            texturedigits[7] = Resources.Load("timer_digit_7", typeof(Texture2D)) as Texture2D;
            texturedigits[8] = Resources.Load("timer_digit_8", typeof(Texture2D)) as Texture2D;
            texturedigits[9] = Resources.Load("timer_digit_9", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < texturedigits.Length; x++)
            {
                if (texturedigits[x] != null) spritedigits[x] = Sprite.Create(texturedigits[x], new Rect(0, 0, texturedigits[x].width, texturedigits[x].height), new Vector2(0.5f, 0.5f));
            }

            // Smaller counter digits, indexed the same way as the timer digits.
            texturedigitssmall[0] = Resources.Load("counter_special_0", typeof(Texture2D)) as Texture2D;
            texturedigitssmall[1] = Resources.Load("counter_special_1", typeof(Texture2D)) as Texture2D;
            texturedigitssmall[2] = Resources.Load("counter_special_2", typeof(Texture2D)) as Texture2D;
            texturedigitssmall[3] = Resources.Load("counter_special_3", typeof(Texture2D)) as Texture2D;
            texturedigitssmall[4] = Resources.Load("counter_special_4", typeof(Texture2D)) as Texture2D;
            texturedigitssmall[5] = Resources.Load("counter_special_5", typeof(Texture2D)) as Texture2D;
            texturedigitssmall[6] = Resources.Load("counter_special_6", typeof(Texture2D)) as Texture2D;
            texturedigitssmall[7] = Resources.Load("counter_special_7", typeof(Texture2D)) as Texture2D;
            texturedigitssmall[8] = Resources.Load("counter_special_8", typeof(Texture2D)) as Texture2D;
            texturedigitssmall[9] = Resources.Load("counter_special_9", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < texturedigitssmall.Length; x++)
            {
                if (texturedigitssmall[x] != null) spritedigitssmall[x] = Sprite.Create(texturedigitssmall[x], new Rect(0, 0, texturedigitssmall[x].width, texturedigitssmall[x].height), new Vector2(0.5f, 0.5f));
            }

            // Bottle fill textures. Their sprites below use pivot (0.5, 0), the bottom center, so
            // scaling one vertically grows it upward from its base.
            texturebottle[0] = Resources.Load("sidebottle_fill_rainbow2", typeof(Texture2D)) as Texture2D;
            texturebottle[1] = Resources.Load("sidebottle_fill_white", typeof(Texture2D)) as Texture2D;
            texturebottle[2] = Resources.Load("sidebottle_fill_white2", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < texturebottle.Length; x++)
            {
                if (texturebottle[x] != null) spritebottle[x] = Sprite.Create(texturebottle[x], new Rect(0, 0, texturebottle[x].width, texturebottle[x].height), new Vector2(0.5f, 0f));
            }

            // Nine bottle labels are taken by name from potionbottlelabels. The sprite is built
            // without a null check, so each of those nine names must resolve to a texture.
            for (int x = 0; x < 9; x++)
            {
                texturebottlelabel[x] = Resources.Load(potionbottlelabels[x], typeof(Texture2D)) as Texture2D;
                // Label sprites are built inside the loading loop itself rather than in a separate
                // pass.
                spritebottlelabel[x] = Sprite.Create(texturebottlelabel[x], new Rect(0, 0, texturebottlelabel[x].width, texturebottlelabel[x].height), new Vector2(0.5f, 0.5f));
            }

            // Glowing charm textures: slot x loads charm number x + 1, so slot 0 is charm01_glow
            // and slot 9 is charm10_glow.
            texturehidden[0] = Resources.Load("charm01_glow", typeof(Texture2D)) as Texture2D;
            texturehidden[1] = Resources.Load("charm02_glow", typeof(Texture2D)) as Texture2D;
            texturehidden[2] = Resources.Load("charm03_glow", typeof(Texture2D)) as Texture2D;
            texturehidden[3] = Resources.Load("charm04_glow", typeof(Texture2D)) as Texture2D;
            texturehidden[4] = Resources.Load("charm05_glow", typeof(Texture2D)) as Texture2D;
            texturehidden[5] = Resources.Load("charm06_glow", typeof(Texture2D)) as Texture2D;
            texturehidden[6] = Resources.Load("charm07_glow", typeof(Texture2D)) as Texture2D;
            texturehidden[7] = Resources.Load("charm08_glow", typeof(Texture2D)) as Texture2D;
            texturehidden[8] = Resources.Load("charm09_glow", typeof(Texture2D)) as Texture2D;
            texturehidden[9] = Resources.Load("charm10_glow", typeof(Texture2D)) as Texture2D;
           
            for (int x = 0; x < texturehidden.Length; x++)
            {
                if (texturehidden[x] != null) spritehidden[x] = Sprite.Create(texturehidden[x], new Rect(0, 0, texturehidden[x].width, texturehidden[x].height), new Vector2(0.5f, 0.5f));
            }

            // Smaller charm variants, numbered the same way as the glow set above.
            texturehiddensmall[0] = Resources.Load("charm01_75_glow", typeof(Texture2D)) as Texture2D;
            texturehiddensmall[1] = Resources.Load("charm02_75_glow", typeof(Texture2D)) as Texture2D;
            texturehiddensmall[2] = Resources.Load("charm03_75_glow", typeof(Texture2D)) as Texture2D;
            texturehiddensmall[3] = Resources.Load("charm04_75_glow", typeof(Texture2D)) as Texture2D;
            texturehiddensmall[4] = Resources.Load("charm05_75_glow", typeof(Texture2D)) as Texture2D;
            texturehiddensmall[5] = Resources.Load("charm06_75_glow", typeof(Texture2D)) as Texture2D;
            texturehiddensmall[6] = Resources.Load("charm07_75_glow", typeof(Texture2D)) as Texture2D;
            texturehiddensmall[7] = Resources.Load("charm08_75_glow", typeof(Texture2D)) as Texture2D;
            texturehiddensmall[8] = Resources.Load("charm09_75_glow", typeof(Texture2D)) as Texture2D;
            texturehiddensmall[9] = Resources.Load("charm10_75_glow", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < texturehiddensmall.Length; x++)
            {
                if (texturehiddensmall[x] != null) spritehiddensmall[x] = Sprite.Create(texturehiddensmall[x], new Rect(0, 0, texturehiddensmall[x].width, texturehiddensmall[x].height), new Vector2(0.5f, 0.5f));
            }

            // Only the slot named by texturedestroyerbomb is filled. Every other texturespecial
            // slot stays null, and the loop below leaves its sprite null too.
            texturespecial[texturedestroyerbomb] = Resources.Load("spirit_destroyer_head", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < texturespecial.Length; x++)
            {
                if (texturespecial[x] != null) spritespecial[x] = Sprite.Create(texturespecial[x], new Rect(0, 0, texturespecial[x].width, texturespecial[x].height), new Vector2(0.5f, 0.5f));
            }

            // Doll placement textures: 0–2 are small, medium and large, 3–5 the same three turned
            // sideways, 6 the boss and 7 the boss sideways. For the three regular sizes the
            // sideways version sits three slots after the upright one, for example medium at 1 and
            // sideways medium at 4.
            texturedolls[0] = Resources.Load("editor_placedoll_small", typeof(Texture2D)) as Texture2D;
            texturedolls[1] = Resources.Load("editor_placedoll_medium", typeof(Texture2D)) as Texture2D;
            texturedolls[2] = Resources.Load("editor_placedoll_large", typeof(Texture2D)) as Texture2D;
            texturedolls[3] = Resources.Load("editor_placedoll_small_sideways", typeof(Texture2D)) as Texture2D;
            texturedolls[4] = Resources.Load("editor_placedoll_medium_sideways", typeof(Texture2D)) as Texture2D;
            texturedolls[5] = Resources.Load("editor_placedoll_large_sideways", typeof(Texture2D)) as Texture2D;
            texturedolls[6] = Resources.Load("editor_placedoll_boss", typeof(Texture2D)) as Texture2D;
            texturedolls[7] = Resources.Load("editor_placedoll_boss_sideways", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < texturedolls.Length; x++)
            {
                if (texturedolls[x] != null) spritedolls[x] = Sprite.Create(texturedolls[x], new Rect(0, 0, texturedolls[x].width, texturedolls[x].height), new Vector2(0.5f, 0.5f));
            }

            // Blank doll textures in the same slot order as the placement set above, so one index
            // picks the matching size in both arrays.
            textureeditordolls[0] = Resources.Load("doll_blank_1x2_green2", typeof(Texture2D)) as Texture2D;
            textureeditordolls[1] = Resources.Load("doll_blank_2x3_green2", typeof(Texture2D)) as Texture2D;
            textureeditordolls[2] = Resources.Load("doll_blank_2x4_green2", typeof(Texture2D)) as Texture2D;
            textureeditordolls[3] = Resources.Load("doll_blank_1x2_green", typeof(Texture2D)) as Texture2D;
            textureeditordolls[4] = Resources.Load("doll_blank_2x3_green", typeof(Texture2D)) as Texture2D;
            textureeditordolls[5] = Resources.Load("doll_blank_2x4_green", typeof(Texture2D)) as Texture2D;
            textureeditordolls[6] = Resources.Load("bossdoll_blank_3x5", typeof(Texture2D)) as Texture2D;
            textureeditordolls[7] = Resources.Load("bossdoll_blank_3x5b", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < textureeditordolls.Length; x++)
            {
                if (textureeditordolls[x] != null) spriteeditordolls[x] = Sprite.Create(textureeditordolls[x], new Rect(0, 0, textureeditordolls[x].width, textureeditordolls[x].height), new Vector2(0.5f, 0.5f));
            }

            // Store images form a two-row grid: row 0 holds packs and row 1 holds coin bundles,
            // with seven columns each. Column 6 of the pack row reuses store_pack1.
            texturestoreitem[0, 0] = Resources.Load("store_pack1", typeof(Texture2D)) as Texture2D;
            texturestoreitem[0, 1] = Resources.Load("store_pack2", typeof(Texture2D)) as Texture2D;
            texturestoreitem[0, 2] = Resources.Load("store_pack3", typeof(Texture2D)) as Texture2D;
            texturestoreitem[0, 3] = Resources.Load("store_pack4", typeof(Texture2D)) as Texture2D;
            texturestoreitem[0, 4] = Resources.Load("store_pack5", typeof(Texture2D)) as Texture2D;
            texturestoreitem[0, 5] = Resources.Load("store_pack6", typeof(Texture2D)) as Texture2D;
            texturestoreitem[0, 6] = Resources.Load("store_pack1", typeof(Texture2D)) as Texture2D;

            texturestoreitem[1, 0] = Resources.Load("store_coins1", typeof(Texture2D)) as Texture2D;
            texturestoreitem[1, 1] = Resources.Load("store_coins2", typeof(Texture2D)) as Texture2D;
            texturestoreitem[1, 2] = Resources.Load("store_coins3", typeof(Texture2D)) as Texture2D;
            texturestoreitem[1, 3] = Resources.Load("store_coins4", typeof(Texture2D)) as Texture2D;
            texturestoreitem[1, 4] = Resources.Load("store_coins5", typeof(Texture2D)) as Texture2D;
            texturestoreitem[1, 5] = Resources.Load("store_coins6", typeof(Texture2D)) as Texture2D;
            texturestoreitem[1, 6] = Resources.Load("store_coins7", typeof(Texture2D)) as Texture2D;

            // Both rows are converted with a fixed count of seven, matching the seven columns
            // filled above; a wider grid would need these bounds raised.
            for (int x = 0; x < 7; x++)
            {
                if (texturestoreitem[0, x] != null) spritestoreitem[0, x] = Sprite.Create(texturestoreitem[0, x], new Rect(0, 0, texturestoreitem[0, x].width, texturestoreitem[0, x].height), new Vector2(0.5f, 0.5f));
            }
            for (int x = 0; x < 7; x++)
            {
                if (texturestoreitem[1, x] != null) spritestoreitem[1, x] = Sprite.Create(texturestoreitem[1, x], new Rect(0, 0, texturestoreitem[1, x].width, texturestoreitem[1, x].height), new Vector2(0.5f, 0.5f));
            }

            // Coin store images. Slot order does not follow the numbers in the file names, so
            // check each line when matching a slot to its card.
            texturecoinstoreitem[0] = Resources.Load("tarot2", typeof(Texture2D)) as Texture2D;
            texturecoinstoreitem[1] = Resources.Load("tarot2b", typeof(Texture2D)) as Texture2D;
            texturecoinstoreitem[2] = Resources.Load("tarot1", typeof(Texture2D)) as Texture2D;
            texturecoinstoreitem[3] = Resources.Load("tarot3", typeof(Texture2D)) as Texture2D;
            texturecoinstoreitem[4] = Resources.Load("tarot4", typeof(Texture2D)) as Texture2D;
            texturecoinstoreitem[5] = Resources.Load("tarot5", typeof(Texture2D)) as Texture2D;
            texturecoinstoreitem[6] = Resources.Load("tarot8b", typeof(Texture2D)) as Texture2D;
            texturecoinstoreitem[7] = Resources.Load("tarot8", typeof(Texture2D)) as Texture2D;
            texturecoinstoreitem[8] = Resources.Load("tarot2c", typeof(Texture2D)) as Texture2D;
            texturecoinstoreitem[9] = Resources.Load("tarot6", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < texturecoinstoreitem.Length; x++)
            {
                if (texturecoinstoreitem[x] != null) spritecoinstoreitem[x] = Sprite.Create(texturecoinstoreitem[x], new Rect(0, 0, texturecoinstoreitem[x].width, texturecoinstoreitem[x].height), new Vector2(0.5f, 0.5f));
            }

            // Editor copies of the removable-object textures. Within each numbered run the number
            // falls as the index rises: slot 5 is blocker_dirt5 and slot 9 blocker_dirt1, slot 10
            // chest5 and slot 14 chest1.
            textureeditorremoves[0] = Resources.Load("goop", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[1] = Resources.Load("web_black", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[2] = Resources.Load("burlap_torn1b", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[3] = Resources.Load("burlap_torn1", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[4] = Resources.Load("burlap1", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[5] = Resources.Load("blocker_dirt5", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[6] = Resources.Load("blocker_dirt4", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[7] = Resources.Load("blocker_dirt3", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[8] = Resources.Load("blocker_dirt2", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[9] = Resources.Load("blocker_dirt1", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[10] = Resources.Load("chest5", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[11] = Resources.Load("chest4", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[12] = Resources.Load("chest3", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[13] = Resources.Load("chest2", typeof(Texture2D)) as Texture2D;
            textureeditorremoves[14] = Resources.Load("chest1", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < textureeditorremoves.Length; x++)
            {
                if (textureeditorremoves[x] != null) spriteeditorremoves[x] = Sprite.Create(textureeditorremoves[x], new Rect(0, 0, textureeditorremoves[x].width, textureeditorremoves[x].height), new Vector2(0.5f, 0.5f));
            }

            // The in-game removable set loads the same files into the same slots. It is kept in
            // its own texture and sprite arrays, apart from the editor set, so editing one list
            // does not change the other.
            textureremoves[0] = Resources.Load("goop", typeof(Texture2D)) as Texture2D;
            textureremoves[1] = Resources.Load("web_black", typeof(Texture2D)) as Texture2D;
            textureremoves[2] = Resources.Load("burlap_torn1b", typeof(Texture2D)) as Texture2D;
            textureremoves[3] = Resources.Load("burlap_torn1", typeof(Texture2D)) as Texture2D;
            textureremoves[4] = Resources.Load("burlap1", typeof(Texture2D)) as Texture2D;
            textureremoves[5] = Resources.Load("blocker_dirt5", typeof(Texture2D)) as Texture2D;
            textureremoves[6] = Resources.Load("blocker_dirt4", typeof(Texture2D)) as Texture2D;
            textureremoves[7] = Resources.Load("blocker_dirt3", typeof(Texture2D)) as Texture2D;
            textureremoves[8] = Resources.Load("blocker_dirt2", typeof(Texture2D)) as Texture2D;
            textureremoves[9] = Resources.Load("blocker_dirt1", typeof(Texture2D)) as Texture2D;
            textureremoves[10] = Resources.Load("chest5", typeof(Texture2D)) as Texture2D;
            textureremoves[11] = Resources.Load("chest4", typeof(Texture2D)) as Texture2D;
            textureremoves[12] = Resources.Load("chest3", typeof(Texture2D)) as Texture2D;
            textureremoves[13] = Resources.Load("chest2", typeof(Texture2D)) as Texture2D;
            textureremoves[14] = Resources.Load("chest1", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < textureremoves.Length; x++)
            {
                if (textureremoves[x] != null) spriteremoves[x] = Sprite.Create(textureremoves[x], new Rect(0, 0, textureremoves[x].width, textureremoves[x].height), new Vector2(0.5f, 0.5f));
            }

            // Editor overlay textures, one per overlay slot from 0 to 5.
            textureeditorovers[0] = Resources.Load("web_base", typeof(Texture2D)) as Texture2D;
            textureeditorovers[1] = Resources.Load("glassorb", typeof(Texture2D)) as Texture2D;
            textureeditorovers[2] = Resources.Load("blocker_rope_3strands", typeof(Texture2D)) as Texture2D;
            textureeditorovers[3] = Resources.Load("blocker_rope_editor", typeof(Texture2D)) as Texture2D;
            textureeditorovers[4] = Resources.Load("blocker_gate2", typeof(Texture2D)) as Texture2D;
            textureeditorovers[5] = Resources.Load("blocker_gate", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < textureeditorovers.Length; x++)
            {
                if (textureeditorovers[x] != null) spriteeditorovers[x] = Sprite.Create(textureeditorovers[x], new Rect(0, 0, textureeditorovers[x].width, textureeditorovers[x].height), new Vector2(0.5f, 0.5f));
            }

            // Game overlay textures, the same files in the same slots as the editor set.
            textureovers[0] = Resources.Load("web_base", typeof(Texture2D)) as Texture2D;
            textureovers[1] = Resources.Load("glassorb", typeof(Texture2D)) as Texture2D;
            textureovers[2] = Resources.Load("blocker_rope_3strands", typeof(Texture2D)) as Texture2D;
            textureovers[3] = Resources.Load("blocker_rope_editor", typeof(Texture2D)) as Texture2D;
            textureovers[4] = Resources.Load("blocker_gate2", typeof(Texture2D)) as Texture2D;
            textureovers[5] = Resources.Load("blocker_gate", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < textureeditorovers.Length; x++)
            {
                if (textureovers[x] != null) spriteovers[x] = Sprite.Create(textureovers[x], new Rect(0, 0, textureovers[x].width, textureovers[x].height), new Vector2(0.5f, 0.5f));
            }

            // Miscellaneous textures; slots 0 and 4 both load blocker_claw1.
            texturemisc[0] = Resources.Load("blocker_claw1", typeof(Texture2D)) as Texture2D;
            texturemisc[1] = Resources.Load("testitem_cursedpin_full", typeof(Texture2D)) as Texture2D;
            texturemisc[2] = Resources.Load("spirit_destroyer_head", typeof(Texture2D)) as Texture2D;
            texturemisc[3] = Resources.Load("spirit_colorchanger_head", typeof(Texture2D)) as Texture2D;
            texturemisc[4] = Resources.Load("blocker_claw1", typeof(Texture2D)) as Texture2D;
            texturemisc[5] = Resources.Load("blocker_claw2_a", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < texturemisc.Length; x++)
            {
                if (texturemisc[x] != null) spritemisc[x] = Sprite.Create(texturemisc[x], new Rect(0, 0, texturemisc[x].width, texturemisc[x].height), new Vector2(0.5f, 0.5f));
            }

            // Editor block textures. Slots 8–15 hold icon versions of spirit urns 8 down to 1, and
            // the slots from 16 onward hold the full images in the same descending order.
            textureeditorblocks[0] = Resources.Load("blocker_stone_new5", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[1] = Resources.Load("blocker_stone_new4", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[2] = Resources.Load("blocker_stone_new3", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[3] = Resources.Load("blocker_stone_new2", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[4] = Resources.Load("blocker_stone_new1", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[5] = Resources.Load("candlewax1", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[6] = Resources.Load("candlewax2_red", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[7] = Resources.Load("candlewax1_red", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[8] = Resources.Load("spiriturn_8_icon", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[9] = Resources.Load("spiriturn_7_icon", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[10] = Resources.Load("spiriturn_6_icon", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[11] = Resources.Load("spiriturn_5_icon", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[12] = Resources.Load("spiriturn_4_icon", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[13] = Resources.Load("spiriturn_3_icon", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[14] = Resources.Load("spiriturn_2_icon", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[15] = Resources.Load("spiriturn_1_icon", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[16] = Resources.Load("spiriturn_8", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[17] = Resources.Load("spiriturn_7", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[18] = Resources.Load("spiriturn_6", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[19] = Resources.Load("spiriturn_5", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[20] = Resources.Load("spiriturn_4", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[21] = Resources.Load("spiriturn_3", typeof(Texture2D)) as Texture2D;
            // Some slots here use the soundid constants as indices instead of literals. The
            // texture's slot is whatever value that constant holds, so changing one of those
            // constants also moves the image it indexes. The literals 24 and 32 fill slots among
            // them.
            textureeditorblocks[soundidexpandwax] = Resources.Load("spiriturn_2", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[soundidspiderland] = Resources.Load("spiriturn_1", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[24] = Resources.Load("blocker_bones5", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[soundidaddmoves] = Resources.Load("blocker_bones4", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[soundidaddmoveschime] = Resources.Load("blocker_bones3", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[soundidswitchlayer01] = Resources.Load("blocker_bones2", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[soundidswitchlayer02] = Resources.Load("blocker_bones1", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[soundidswitchlayer03] = Resources.Load("blocker_stoneb5", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[soundidswitchlayer04] = Resources.Load("blocker_stoneb4", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[soundidswitchlayer05] = Resources.Load("blocker_stoneb3", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[32] = Resources.Load("blocker_stoneb2", typeof(Texture2D)) as Texture2D;
            textureeditorblocks[soundidswitchlayer07] = Resources.Load("blocker_stoneb1", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < textureeditorblocks.Length; x++)
            {
                if (textureeditorblocks[x] != null) spriteeditorblocks[x] = Sprite.Create(textureeditorblocks[x], new Rect(0, 0, textureeditorblocks[x].width, textureeditorblocks[x].height), new Vector2(0.5f, 0.5f));
            }

            // Game block textures in the same slot layout as the editor set, except that slots
            // 8–15 load the full spirit urn images instead of the icons. As a result, slots 8–15
            // repeat the full images that follow from slot 16 on.
            textureblocks[0] = Resources.Load("blocker_stone_new5", typeof(Texture2D)) as Texture2D;
            textureblocks[1] = Resources.Load("blocker_stone_new4", typeof(Texture2D)) as Texture2D;
            textureblocks[2] = Resources.Load("blocker_stone_new3", typeof(Texture2D)) as Texture2D;
            textureblocks[3] = Resources.Load("blocker_stone_new2", typeof(Texture2D)) as Texture2D;
            textureblocks[4] = Resources.Load("blocker_stone_new1", typeof(Texture2D)) as Texture2D;
            textureblocks[5] = Resources.Load("candlewax1", typeof(Texture2D)) as Texture2D;
            textureblocks[6] = Resources.Load("candlewax2_red", typeof(Texture2D)) as Texture2D;
            textureblocks[7] = Resources.Load("candlewax1_red", typeof(Texture2D)) as Texture2D;
            textureblocks[8] = Resources.Load("spiriturn_8", typeof(Texture2D)) as Texture2D;
            textureblocks[9] = Resources.Load("spiriturn_7", typeof(Texture2D)) as Texture2D;
            textureblocks[10] = Resources.Load("spiriturn_6", typeof(Texture2D)) as Texture2D;
            textureblocks[11] = Resources.Load("spiriturn_5", typeof(Texture2D)) as Texture2D;
            textureblocks[12] = Resources.Load("spiriturn_4", typeof(Texture2D)) as Texture2D;
            textureblocks[13] = Resources.Load("spiriturn_3", typeof(Texture2D)) as Texture2D;
            textureblocks[14] = Resources.Load("spiriturn_2", typeof(Texture2D)) as Texture2D;
            textureblocks[15] = Resources.Load("spiriturn_1", typeof(Texture2D)) as Texture2D;
            textureblocks[16] = Resources.Load("spiriturn_8", typeof(Texture2D)) as Texture2D;
            textureblocks[17] = Resources.Load("spiriturn_7", typeof(Texture2D)) as Texture2D;
            textureblocks[18] = Resources.Load("spiriturn_6", typeof(Texture2D)) as Texture2D;
            textureblocks[19] = Resources.Load("spiriturn_5", typeof(Texture2D)) as Texture2D;
            textureblocks[20] = Resources.Load("spiriturn_4", typeof(Texture2D)) as Texture2D;
            textureblocks[21] = Resources.Load("spiriturn_3", typeof(Texture2D)) as Texture2D;
            // As in the editor set, these slots come from the soundid constants, so the two block
            // arrays line up only while those constants keep the same values.
            textureblocks[soundidexpandwax] = Resources.Load("spiriturn_2", typeof(Texture2D)) as Texture2D;
            textureblocks[soundidspiderland] = Resources.Load("spiriturn_1", typeof(Texture2D)) as Texture2D;
            textureblocks[24] = Resources.Load("blocker_bones5", typeof(Texture2D)) as Texture2D;
            textureblocks[soundidaddmoves] = Resources.Load("blocker_bones4", typeof(Texture2D)) as Texture2D;
            textureblocks[soundidaddmoveschime] = Resources.Load("blocker_bones3", typeof(Texture2D)) as Texture2D;
            textureblocks[soundidswitchlayer01] = Resources.Load("blocker_bones2", typeof(Texture2D)) as Texture2D;
            textureblocks[soundidswitchlayer02] = Resources.Load("blocker_bones1", typeof(Texture2D)) as Texture2D;
            textureblocks[soundidswitchlayer03] = Resources.Load("blocker_stoneb5", typeof(Texture2D)) as Texture2D;
            textureblocks[soundidswitchlayer04] = Resources.Load("blocker_stoneb4", typeof(Texture2D)) as Texture2D;
            textureblocks[soundidswitchlayer05] = Resources.Load("blocker_stoneb3", typeof(Texture2D)) as Texture2D;
            textureblocks[32] = Resources.Load("blocker_stoneb2", typeof(Texture2D)) as Texture2D;
            textureblocks[soundidswitchlayer07] = Resources.Load("blocker_stoneb1", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < textureblocks.Length; x++)
            {
                if (textureblocks[x] != null) spriteblocks[x] = Sprite.Create(textureblocks[x], new Rect(0, 0, textureblocks[x].width, textureblocks[x].height), new Vector2(0.5f, 0.5f));
            }

            // Nine overlay potion textures from the bottles folder, named by potionoverlaycolors.
            // The sprite is built without a null check, so every name must resolve to a texture.
            for (int x = 0; x < 9; x++)
            {
                textureeditoroverlaypotions[x] = Resources.Load("bottles/" + potionoverlaycolors[x], typeof(Texture2D)) as Texture2D;
                spriteeditoroverlaypotions[x] = Sprite.Create(textureeditoroverlaypotions[x], new Rect(0, 0, textureeditoroverlaypotions[x].width, textureeditoroverlaypotions[x].height), new Vector2(0.5f, 0.5f));
            }

            // Editor piece textures are placed by the edit constants, so those constants, not line
            // order, set the array's layout. The potion slots reuse the same potioncolors names as
            // the game pieces.
            textureeditorpieces[editpiecetypelineUD] = Resources.Load("testitem8_snakes_vert", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[editpiecetypelineLR] = Resources.Load("testitem8_snakes_hor", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[editpiecetypeExplode] = Resources.Load("testitem8_skull", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemSpecial1] = Resources.Load("testitem_destroyer", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemEmpty] = Resources.Load("testitem_empty", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemPoison] = Resources.Load("testitem_poison", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemPin] = Resources.Load("testitem_cursedpin", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemSpecial2] = Resources.Load("testitem_colorchanger_new", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemHidden] = Resources.Load("charm_editor", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemBlank] = Resources.Load("testitem_nospawn", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemPotion0] = Resources.Load(potioncolors[0], typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemPotion1] = Resources.Load(potioncolors[1], typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemPotion2] = Resources.Load(potioncolors[2], typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemPotion3] = Resources.Load(potioncolors[3], typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemPotion4] = Resources.Load(potioncolors[4], typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemPotion5] = Resources.Load(potioncolors[5], typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemPotion6] = Resources.Load(potioncolors[6], typeof(Texture2D)) as Texture2D;
            textureeditorpieces[edititemPotion7] = Resources.Load(potioncolors[7], typeof(Texture2D)) as Texture2D;
            // The tutorial entries are a select box plus the snakes and skull images of the
            // testitem5 set, where the entries above use testitem8.
            textureeditorpieces[edititemtutorialmove] = Resources.Load("editor_selectbox", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[editpiecetypetutoriallineUD] = Resources.Load("testitem5_snakes_vert", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[editpiecetypetutoriallineLR] = Resources.Load("testitem5_snakes_hor", typeof(Texture2D)) as Texture2D;
            textureeditorpieces[editpiecetypetutorialExplode] = Resources.Load("testitem5_skull", typeof(Texture2D)) as Texture2D;

            // Slots not named by any edit constant stay null and get no sprite.
            for (int x = 0; x < textureeditorpieces.Length; x++)
            {
                if (textureeditorpieces[x] != null)
                {
                    spriteeditorpieces[x] = Sprite.Create(textureeditorpieces[x], new Rect(0, 0, textureeditorpieces[x].width, textureeditorpieces[x].height), new Vector2(0.5f, 0.5f));
                }
            }

            // Editor tech textures; slot 2 holds the spider idle strip, which the loop below cuts
            // into a single frame rather than using whole.
            textureeditortech[0] = Resources.Load("editor_potionspawn", typeof(Texture2D)) as Texture2D;
            textureeditortech[1] = Resources.Load("editor_passthrough", typeof(Texture2D)) as Texture2D;
            textureeditortech[2] = Resources.Load("spider_idle", typeof(Texture2D)) as Texture2D;
            textureeditortech[3] = Resources.Load("editor_potionspawn_empty10", typeof(Texture2D)) as Texture2D;
            textureeditortech[4] = Resources.Load("editor_potionspawn_empty25", typeof(Texture2D)) as Texture2D;
            textureeditortech[5] = Resources.Load("editor_potionspawn_empty50", typeof(Texture2D)) as Texture2D;
            textureeditortech[6] = Resources.Load("editor_potionspawn_empty100", typeof(Texture2D)) as Texture2D;
            textureeditortech[7] = Resources.Load("candle2", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < textureeditortech.Length; x++)
            {
                if (textureeditortech[x] != null)
                {
                    // For the techtypespider slot, the texture is treated as five equal columns,
                    // and the column taken is the one whose number equals the slot index x. With
                    // an index of 2 and a 500-pixel strip, the rectangle starts at 200 and is 100
                    // wide. Every other slot uses its full texture.
                    if (x == techtypespider)
                        spriteeditortech[x] = Sprite.Create(textureeditortech[x], new Rect(textureeditortech[x].width / 5 * x, 0, textureeditortech[x].width / 5, textureeditortech[x].height), new Vector2(0.5f, 0.5f));
                    else
                        spriteeditortech[x] = Sprite.Create(textureeditortech[x], new Rect(0, 0, textureeditortech[x].width, textureeditortech[x].height), new Vector2(0.5f, 0.5f));
                }
            }

            // The in-game tech textures match the editor set except for slot 2, which is web_hole
            // here; none of these slots is cut into frames.
            texturetech[0] = Resources.Load("editor_potionspawn", typeof(Texture2D)) as Texture2D;
            texturetech[1] = Resources.Load("editor_passthrough", typeof(Texture2D)) as Texture2D;
            texturetech[2] = Resources.Load("web_hole", typeof(Texture2D)) as Texture2D;
            texturetech[3] = Resources.Load("editor_potionspawn_empty10", typeof(Texture2D)) as Texture2D;
            texturetech[4] = Resources.Load("editor_potionspawn_empty25", typeof(Texture2D)) as Texture2D;
            texturetech[5] = Resources.Load("editor_potionspawn_empty50", typeof(Texture2D)) as Texture2D;
            texturetech[6] = Resources.Load("editor_potionspawn_empty100", typeof(Texture2D)) as Texture2D;
            texturetech[7] = Resources.Load("candle2", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < texturetech.Length; x++)
            {
                if (texturetech[x] != null)
                {
                    spritetech[x] = Sprite.Create(texturetech[x], new Rect(0, 0, texturetech[x].width, texturetech[x].height), new Vector2(0.5f, 0.5f));
                }
            }

            // Spider animation frames share one array: walk frames from a four-column strip fill
            // slots 0–3, and idle frames from a five-column strip fill slots 4–8.
            texturetechspider = Resources.Load("spider_walk", typeof(Texture2D)) as Texture2D;
            texturetechidlespider = Resources.Load("spider_idle", typeof(Texture2D)) as Texture2D;

            for (int x = 0; x < 4; x++)
            {
                // Walk frame x starts at width / 4 × x, so a 400-pixel strip gives frames 100 wide
                // starting at 0, 100, 200 and 300.
                spritetechspider[x] = Sprite.Create(texturetechspider, new Rect(texturetechspider.width / 4 * x, 0, texturetechspider.width / 4, texturetechspider.height), new Vector2(0.5f, 0.5f));
            }

            for (int x = 0; x < 5; x++)
            {
                // Idle frames are offset by 4 in the sprite array, so idle frame 2 is stored at
                // slot 6.
                spritetechspider[x + 4] = Sprite.Create(texturetechidlespider, new Rect(texturetechidlespider.width / 5 * x, 0, texturetechidlespider.width / 5, texturetechidlespider.height), new Vector2(0.5f, 0.5f));
            }

            texturetechspiderweb = Resources.Load("spider_strand", typeof(Texture2D)) as Texture2D;
            // Pivot (0.5, 0) anchors the strand at its bottom center, so stretching it vertically
            // lengthens it from that end.
            spritetechspiderweb = Sprite.Create(texturetechspiderweb, new Rect(0, 0, texturetechspiderweb.width, texturetechspiderweb.height), new Vector2(0.5f, 0.0f));

            // The splash text object needs a MeshRenderer for its TextMesh to draw. The renderer's
            // material is set to the font's material so the glyphs come from the same font the
            // TextMesh uses.
            gobjIntroText = new GameObject();
            gobjIntroText.name = "Splash Text";
            gobjIntroText.AddComponent<MeshRenderer>();
            gobjIntroText.AddComponent<TextMesh>();
            gobjIntroText.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
            gobjIntroText.GetComponent<TextMesh>().font = basefont;
            gobjIntroText.GetComponent<Renderer>().material = basefont.material;
            gobjIntroText.SetActive(false);

            // The intro splash image is placed at the converted screen center, halfway along
            // wxsize and wysize; for a 1920 by 1080 window the input point is (960, 540).
            textureintrosplash = Resources.Load("taldavio_1920", typeof(Texture2D)) as Texture2D;
            gobjIntroSplash = new GameObject();
            gobjIntroSplash.name = "Intro";
            gobjIntroSplash.AddComponent<SpriteRenderer>();
            gobjIntroSplash.GetComponent<SpriteRenderer>().sprite = new Sprite();
            pivotPoint = new Vector2(0.5f, 0.5f);
            rectQuad = new Rect(0, 0, textureintrosplash.width, textureintrosplash.height);
            gobjIntroSplash.GetComponent<SpriteRenderer>().sprite = Sprite.Create(textureintrosplash, rectQuad, pivotPoint);
            // Again the converted position is read back from convx and convy on the next line, so
            // nothing may call the converter in between.
            convertscreentodisplayxy(wxsize / 2f, wysize / 2f, 1);
            gobjIntroSplash.transform.position = new Vector3(convx, convy, splashlayer);
            gobjIntroSplash.transform.localScale = new Vector3(1, 1, 1);
            gobjIntroSplash.SetActive(false);


            // The GUISkin for immediate-mode GUI is loaded without a type argument and cast with
            // as, so an asset that fails to load or is not a skin leaves voodooskin null.
            voodooskin = Resources.Load("VoodooGUI") as GUISkin;
        }

        // This is set outside the if block, so it is assigned on every call, but it only matters
        // after the first run, when it stops the block from running again. If any step above
        // throws, this line is skipped and the flag stays false.
        alreadyinit = true;
    }

}
