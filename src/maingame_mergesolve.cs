using UnityEngine;
using UnityEngine.Purchasing;
#if UNITY_IOS

// new ios 10 game center 
using Facebook.Unity;

#endif
public partial class maingame : MonoBehaviour, IStoreListener
{
    void handlematchmergesolve(MVBoard board, int lowindex)
    {
        bool addgoop;
        int px1 = solvemovelist[lowindex].tx1;
        int py1 = solvemovelist[lowindex].ty1;
        int px2 = solvemovelist[lowindex].tx2;
        int py2 = solvemovelist[lowindex].ty2;
        addgoop = false;

        if (board.Spots[px2, py2].removeactive && board.Spots[px2, py2].remove == removegoopID)
        {
            addgoop = true;
        }
        if (board.Spots[px1, py1].item == itemspecial1 && board.Spots[px1, py1].itemtype == itemtypespecial1 && board.Spots[px2, py2].item == itemspecial1 && board.Spots[px2, py2].itemtype == itemtypespecial1)
        {
            mergePUspecial3solvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }

        if (board.Spots[px1, py1].item == itemspecial2 && board.Spots[px1, py1].itemtype == itemtypespecial2 && board.Spots[px2, py2].item == itemspecial2 && board.Spots[px2, py2].itemtype == itemtypespecial2)
        {
            mergePUspecial4solvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }

        if (board.Spots[px1, py1].item == itemspecial1 && board.Spots[px1, py1].itemtype == itemtypespecial1 && board.Spots[px2, py2].item == itemspecial2 && board.Spots[px2, py2].itemtype == itemtypespecial2)
        {
            mergePUspecial5solvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }
        if (board.Spots[px1, py1].item == itemspecial2 && board.Spots[px1, py1].itemtype == itemtypespecial2 && board.Spots[px2, py2].item == itemspecial1 && board.Spots[px2, py2].itemtype == itemtypespecial1)
        {
            mergePUspecial5solvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }

        if (board.Spots[px1, py1].item == itemspecial1 && board.Spots[px1, py1].itemtype == itemtypespecial1 && board.Spots[px2, py2].item < 8)
        {
            mergePUspecial1solvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }

        if (board.Spots[px1, py1].item < 8 && board.Spots[px2, py2].item == itemspecial1 && board.Spots[px2, py2].itemtype == itemtypespecial1)
        {
            mergePUspecial1solvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }

        if (board.Spots[px1, py1].item == itemspecial2 && board.Spots[px1, py1].itemtype == itemtypespecial2 && board.Spots[px2, py2].item < 8)
        {
            mergePUspecial2solvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }

        if (board.Spots[px1, py1].item < 8 && board.Spots[px2, py2].item == itemspecial2 && board.Spots[px2, py2].itemtype == itemtypespecial2)
        {
            mergePUspecial2solvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }

        if (board.Spots[px1, py1].item <= 8 && (board.Spots[px1, py1].itemtype == itemtypelineLR || board.Spots[px1, py1].itemtype == itemtypelineUD))
        {
            if (board.Spots[px2, py2].item <= 8 && (board.Spots[px2, py2].itemtype == itemtypelineLR || board.Spots[px2, py2].itemtype == itemtypelineUD))
            {
                mergePUlinesolvefinal(board, px1, py1, px2, py2, addgoop);
                return;
            }
        }

        if (board.Spots[px1, py1].item <= 8 && board.Spots[px1, py1].itemtype == itemtypeexplode && board.Spots[px2, py2].item <= 8 && board.Spots[px2, py2].itemtype == itemtypeexplode)
        {
            mergePUexplodesolvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }

        if (board.Spots[px1, py1].item <= 8 && board.Spots[px1, py1].itemtype == itemtypeexplode && board.Spots[px2, py2].item <= 8 && (board.Spots[px2, py2].itemtype == itemtypelineLR || board.Spots[px2, py2].itemtype == itemtypelineUD))
        {
            mergePUlineexplodesolvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }

        if (board.Spots[px1, py1].item <= 8 && (board.Spots[px1, py1].itemtype == itemtypelineLR || board.Spots[px1, py1].itemtype == itemtypelineUD) && board.Spots[px2, py2].item <= 8 && board.Spots[px2, py2].itemtype == itemtypeexplode)
        {
            mergePUlineexplodesolvefinal(board, px1, py1, px2, py2, addgoop);
            return;
        }

    }
    bool checkboardcompletesolve(MVBoard board)
    {
        int i;
        int z;
        bool completed;
        completed = true;
        for (i = 0; i < 11; i++)
        {
            for (z = 0; z < 11; z++)
            {
                if (board.Spots[i, z].wall != walliswall)
                {
                    if (board.Type == boardtypedoll)
                    {
                        if (board.Spots[i, z].dollactive == true)
                        {
                            completed = false;
                        }
                    }
                    if (board.Type == boardtypebossdoll)
                    {
                        if (board.Spots[i, z].dollactive == true)
                        {
                            completed = false;
                        }
                    }
                    if (board.Type == boardtypeweb)
                    {
                        if (board.Spots[i, z].removeactive == true)
                        {
                            if (board.Spots[i, z].remove == removewebID)
                            {
                                completed = false;
                            }
                        }
                    }
                    if (board.Type == boardtypeburlap)
                    {
                        if (board.Spots[i, z].removeactive == true)
                        {
                            if (board.Spots[i, z].remove == removeclean0ID)
                            {
                                completed = false;
                            }
                            if (board.Spots[i, z].remove == removeclean1ID)
                            {
                                completed = false;
                            }
                            if (board.Spots[i, z].remove == removeclean2ID)
                            {
                                completed = false;
                            }
                        }
                    }
                    if (board.Type == boardtypewax)
                    {
                        if (board.Spots[i, z].blockactive == true)
                        {
                            if (board.Spots[i, z].block == blockIDwax_white0)
                            {
                                completed = false;
                            }
                            if (board.Spots[i, z].block == blockIDwax_red0)
                            {
                                completed = false;
                            }
                            if (board.Spots[i, z].block == blockIDwax_red1)
                            {
                                completed = false;
                            }
                        }
                    }
                    if (board.Type == boardtypegoop)
                    {
                        if (board.Spots[i, z].removeactive == true)
                        {
                            if (board.Spots[i, z].remove != removegoopID)
                            {
                                completed = false;
                            }
                        }
                        else
                        {
                            completed = false;
                        }
                    }
                }
            }

        }
        if (board.Type == boardtypepins)
        {
            if (board.pinsfound < board.Pins)
            {
                completed = false;
            }
        }
        if (board.Type == boardtypespirit)
        {
            if (board.spiritsonboard > 0)
            {
                completed = false;
            }
        }
        if (board.Type == boardtypepotions)
        {
            for (i = 0; i < board.BottleCount; i++)
            {
                if (board.BottlesLeft[i] > 0)
                {
                    completed = false;
                }
            }
        }
        return completed;
    }
    void mergePUspecial3solve(MVBoard board, int matchx1, int matchy1, int matchx2, int matchy2, bool addgoop)
    {
        solveevent = 0;
        solveeventcount = 0;
        int furtherx1;
        int furthery1;
        int furtherx2;
        int furthery2;

        int oldmx1;
        int oldmy1;
        int oldmx2;
        int oldmy2;

        oldmx1 = matchx1;
        oldmy1 = matchy1;
        oldmx2 = matchx2;
        oldmy2 = matchy2;

        board.Spots[oldmx1, oldmy1].active = false;
        board.Spots[oldmx2, oldmy2].active = false;

        if (board.Spots[matchx1, matchy1].item == itemspecial1 && board.Spots[matchx1, matchy1].itemtype == itemtypespecial1)
        {
            MVSpot tempspot = new MVSpot();

            board.Spots[matchx2, matchy2].swapcopytosolve(tempspot);
            board.Spots[matchx1, matchy1].swapcopytosolve(board.Spots[matchx2, matchy2]);

            tempspot.swapcopytosolve(board.Spots[matchx1, matchy1]);
        }
        board.Spots[matchx2, matchy2].matchitem = -1;

        if (matchx1 == -1 || matchy1 == -1)
        {
            return;
        }
        int i;
        int z;
        for (i = 0; i < 11; i++)
        {
            for (z = 0; z < 11; z++)
            {
                if (board.Spots[i, z].active)
                {
                    if (board.Spots[i, z].status == pieceidle)
                    {
                        if (board.Spots[i, z].blockactive == false)
                        {
                            checktriggerspecialpiecessolve(board, i, z, addgoop);
                            destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                        }
                    }
                }
                else
                {
                    destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                }
            }
        }
        furtherx1 = matchx1;
        furthery1 = matchy1;
        furtherx2 = matchx2;
        furthery2 = matchy2;
        destroypiecesolve(board, matchx2, matchy2, powerflagitems + powerflagblocks, 1, addgoop);
        handlesolveevents(SolveBoard);

        addmovetosolvelist(solvetypemerge, furtherx1, furthery1, furtherx2, furthery2);

    }
    void mergePUspecial3solvefinal(MVBoard board, int matchx1, int matchy1, int matchx2, int matchy2, bool addgoop)
    {
        int i;
        int z;
        int oldmx1;
        int oldmy1;
        int oldmx2;
        int oldmy2;

        oldmx1 = matchx1;
        oldmy1 = matchy1;
        oldmx2 = matchx2;
        oldmy2 = matchy2;

        board.Spots[oldmx1, oldmy1].active = false;
        board.Spots[oldmx2, oldmy2].active = false;
        board.Spots[oldmx1, oldmy1].gobjP.SetActive(false);
        board.Spots[oldmx2, oldmy2].gobjP.SetActive(false);

        if (board.Spots[matchx1, matchy1].item == itemspecial1 && board.Spots[matchx1, matchy1].itemtype == itemtypespecial1)
        {
            MVSpot tempspot = new MVSpot();

            board.Spots[matchx2, matchy2].swapcopytosolve(tempspot);
            board.Spots[matchx1, matchy1].swapcopytosolve(board.Spots[matchx2, matchy2]);

            tempspot.swapcopytosolve(board.Spots[matchx1, matchy1]);
        }
        board.Spots[matchx2, matchy2].status = piecemarkedspecial3;
        board.Spots[matchx2, matchy2].matchitem = -1;

        if (matchx1 == -1 || matchy1 == -1)
        {
            return;
        }

        for (i = 0; i < 11; i++)
        {
            for (z = 0; z < 11; z++)
            {
                if (board.Spots[i, z].active)
                {
                    if (board.Spots[i, z].status == pieceidle)
                    {
                        if (board.Spots[i, z].blockactive == false)
                        {
                            checktriggerspecialpiecessolve(board, i, z, addgoop);
                            destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                            board.Spots[i, z].active = false;
                            board.Spots[i, z].gobjP.SetActive(false);
                        }
                    }
                }
                else
                {
                    destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                }
            }
        }
        destroypiecesolve(board, matchx2, matchy2, powerflagitems + powerflagblocks, 1, addgoop);


    }
    void mergePUspecial4solve(MVBoard board, int matchx1, int matchy1, int matchx2, int matchy2, bool addgoop)
    {
        // too far funny enough
        board.Spots[matchx1, matchy1].scrxloc = board.Spots[matchx1, matchy1].oldxloc;
        board.Spots[matchx1, matchy1].scryloc = board.Spots[matchx1, matchy1].oldyloc;
        int furtherx1;
        int furthery1;
        int furtherx2;
        int furthery2;

        if (board.Spots[matchx1, matchy1].item == itemspecial2 && board.Spots[matchx1, matchy1].itemtype == itemtypespecial2)
        {
            MVSpot tempspot = new MVSpot();

            board.Spots[matchx2, matchy2].limitswapcopyto(tempspot);
            board.Spots[matchx1, matchy1].limitswapcopyto(board.Spots[matchx2, matchy2]);

            tempspot.limitswapcopyto(board.Spots[matchx1, matchy1]);
        }
        board.Spots[matchx2, matchy2].status = piecemarkedspecial4;
        board.Spots[matchx2, matchy2].pulse = 0;
        board.Spots[matchx2, matchy2].matchitem = -1;

        addgoop = false;

        if (board.Spots[matchx2, matchy2].removeactive && board.Spots[matchx2, matchy2].remove == removegoopID)
        {
            addgoop = true;
        }

        board.Spots[matchx2, matchy2].status = pieceidle;

        board.Spots[matchx2, matchy2].item = itembasic;

        int i;
        int z;
        for (i = 0; i < 11; i++)
        {
            for (z = 0; z < 11; z++)
            {
                if (board.Spots[i, z].active && board.Spots[i, z].status == pieceidle && board.Spots[i, z].blockactive == false && board.Spots[i, z].item < 8)
                {
                    board.Spots[i, z].item = board.Spots[matchx2, matchy2].itemextra;

                    if (board.Spots[i, z].wall == wallisopen && addgoop)
                    {
                        addgooptopiecesolve(board, i, z);
                    }
                }
            }
        }

        furtherx1 = matchx1;
        furthery1 = matchy1;
        furtherx2 = matchx2;
        furthery2 = matchy2;
        board.Spots[matchx1, matchy1].active = false;
        board.Spots[matchx2, matchy2].active = false;

        handlesolveevents(SolveBoard);

        addmovetosolvelist(solvetypemerge, furtherx1, furthery1, furtherx2, furthery2);


    }
    void mergePUspecial4solvefinal(MVBoard board, int matchx1, int matchy1, int matchx2, int matchy2, bool addgoop)
    {
        // too far funny enough
        board.Spots[matchx1, matchy1].scrxloc = board.Spots[matchx1, matchy1].oldxloc;
        board.Spots[matchx1, matchy1].scryloc = board.Spots[matchx1, matchy1].oldyloc;


        if (board.Spots[matchx1, matchy1].item == itemspecial2 && board.Spots[matchx1, matchy1].itemtype == itemtypespecial2)
        {
            MVSpot tempspot = new MVSpot();

            board.Spots[matchx2, matchy2].limitswapcopyto(tempspot);
            board.Spots[matchx1, matchy1].limitswapcopyto(board.Spots[matchx2, matchy2]);

            tempspot.limitswapcopyto(board.Spots[matchx1, matchy1]);
        }
        board.Spots[matchx2, matchy2].status = piecemarkedspecial4;
        board.Spots[matchx2, matchy2].pulse = 0;
        board.Spots[matchx2, matchy2].gobjP.transform.position = new Vector3(convx, convy, specialslayer - 10);

        board.Spots[matchx2, matchy2].matchitem = -1;

        addgoop = false;

        if (board.Spots[matchx2, matchy2].removeactive && board.Spots[matchx2, matchy2].remove == removegoopID)
        {
            addgoop = true;
        }

        board.Spots[matchx2, matchy2].status = pieceidle;

        board.Spots[matchx2, matchy2].item = itembasic;

        int i;
        int z;
        for (i = 0; i < 11; i++)
        {
            for (z = 0; z < 11; z++)
            {
                if (board.Spots[i, z].active && board.Spots[i, z].status == pieceidle && board.Spots[i, z].blockactive == false && board.Spots[i, z].item < 8)
                {
                    board.Spots[i, z].item = board.Spots[matchx2, matchy2].itemextra;

                    if (board.Spots[i, z].wall == wallisopen && addgoop)
                    {
                        addgooptopiecesolve(board, i, z);
                    }
                }
            }
        }

        board.Spots[matchx1, matchy1].active = false;
        board.Spots[matchx2, matchy2].active = false;

    }

    void mergePUspecial5solve(MVBoard board, int matchx1, int matchy1, int matchx2, int matchy2, bool addgoop)
    {
        solveevent = 0;
        solveeventcount = 0;
        int furtherx1;
        int furthery1;
        int furtherx2;
        int furthery2;

        int oldmx1;
        int oldmy1;
        int oldmx2;
        int oldmy2;

        oldmx1 = matchx1;
        oldmy1 = matchy1;
        oldmx2 = matchx2;
        oldmy2 = matchy2;

        board.Spots[oldmx1, oldmy1].active = false;
        board.Spots[oldmx2, oldmy2].active = false;

        if (board.Spots[matchx1, matchy1].item == itemspecial1 && board.Spots[matchx1, matchy1].itemtype == itemtypespecial1)
        {
            MVSpot tempspot = new MVSpot();

            board.Spots[matchx2, matchy2].swapcopytosolve(tempspot);
            board.Spots[matchx1, matchy1].swapcopytosolve(board.Spots[matchx2, matchy2]);

            tempspot.swapcopytosolve(board.Spots[matchx1, matchy1]);
        }
        board.Spots[matchx2, matchy2].matchitem = -1;

        if (matchx1 == -1 || matchy1 == -1)
        {
            return;
        }

        int i;
        int z;

        for (i = 0; i < 11; i++)
        {
            for (z = 0; z < 11; z++)
            {
                if (board.Spots[i, z].active)
                {
                    if (board.Spots[i, z].status == pieceidle)
                    {
                        if (board.Spots[i, z].blockactive == false)
                        {
                            checktriggerspecialpiecessolve(board, i, z, addgoop);
                            destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                            destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                        }
                    }
                }
                else
                {
                    destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                    destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                }
            }
        }
        furtherx1 = matchx1;
        furthery1 = matchy1;
        furtherx2 = matchx2;
        furthery2 = matchy2;
        destroypiecesolve(board, matchx2, matchy2, powerflagitems + powerflagblocks, 1, addgoop);
        handlesolveevents(SolveBoard);

        addmovetosolvelist(solvetypemerge, furtherx1, furthery1, furtherx2, furthery2);

    }
    void mergePUspecial5solvefinal(MVBoard board, int matchx1, int matchy1, int matchx2, int matchy2, bool addgoop)
    {
        int i;
        int z;
        int oldmx1;
        int oldmy1;
        int oldmx2;
        int oldmy2;

        oldmx1 = matchx1;
        oldmy1 = matchy1;
        oldmx2 = matchx2;
        oldmy2 = matchy2;

        board.Spots[oldmx1, oldmy1].active = false;
        board.Spots[oldmx2, oldmy2].active = false;
        board.Spots[oldmx1, oldmy1].gobjP.SetActive(false);
        board.Spots[oldmx2, oldmy2].gobjP.SetActive(false);
        if (board.Spots[matchx1, matchy1].item == itemspecial1 && board.Spots[matchx1, matchy1].itemtype == itemtypespecial1)
        {
            MVSpot tempspot = new MVSpot();

            board.Spots[matchx2, matchy2].swapcopytosolve(tempspot);
            board.Spots[matchx1, matchy1].swapcopytosolve(board.Spots[matchx2, matchy2]);

            tempspot.swapcopytosolve(board.Spots[matchx1, matchy1]);
        }
        board.Spots[matchx2, matchy2].status = piecemarkedspecial3;
        board.Spots[matchx2, matchy2].matchitem = -1;

        if (matchx1 == -1 || matchy1 == -1)
        {
            return;
        }

        for (i = 0; i < 11; i++)
        {
            for (z = 0; z < 11; z++)
            {
                if (board.Spots[i, z].active)
                {
                    if (board.Spots[i, z].status == pieceidle)
                    {
                        if (board.Spots[i, z].blockactive == false)
                        {
                            checktriggerspecialpiecessolve(board, i, z, addgoop);
                            destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                            board.Spots[i, z].active = false;
                            board.Spots[i, z].gobjP.SetActive(false);
                        }
                    }
                }
                else
                {
                    destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                    destroypiecesolve(board, i, z, powerflagitems + powerflagblocks, 1, addgoop);
                }
            }
        }
        destroypiecesolve(board, matchx2, matchy2, powerflagitems + powerflagblocks, 1, addgoop);

    }
    void mergePUspecial1solve(MVBoard board, int matchx1, int matchy1, int matchx2, int matchy2, bool addgoop)
    {
        solveevent = 0;
        solveeventcount = 0;
        int furtherx1;
        int furthery1;
        int furtherx2;
        int furthery2;

        int oldmx1;
        int oldmy1;
        int oldmx2;
        int oldmy2;

        oldmx1 = matchx1;
        oldmy1 = matchy1;
        oldmx2 = matchx2;
        oldmy2 = matchy2;

        board.Spots[oldmx1, oldmy1].active = false;
        board.Spots[oldmx2, oldmy2].active = false;


        if (board.Spots[matchx1, matchy1].item == itemspecial1 && board.Spots[matchx1, matchy1].itemtype == itemtypespecial1)
        {
            MVSpot tempspot = new MVSpot();

            board.Spots[matchx2, matchy2].swapcopytosolve(tempspot);
            board.Spots[matchx1, matchy1].swapcopytosolve(board.Spots[matchx2, matchy2]);

            tempspot.swapcopytosolve(board.Spots[matchx1, matchy1]);
        }

        board.Spots[matchx2, matchy2].matchitem = -1;

        if (matchx1 == -1 || matchy1 == -1)
        {
            return;
        }

        if (board.Spots[matchx1, matchy1].itemtype == itemtypebasic)
        {
            board.Spots[matchx2, matchy2].matchitem = board.Spots[matchx1, matchy1].item;
            board.Spots[matchx2, matchy2].matchtype = board.Spots[matchx1, matchy1].itemtype;
            board.Spots[matchx2, matchy2].matchplus = board.Spots[matchx1, matchy1].itemplus;
            board.Spots[matchx2, matchy2].matchextra = board.Spots[matchx1, matchy1].itemextra;
        }
        if (board.Spots[matchx1, matchy1].itemtype == itemtypelineLR || board.Spots[matchx1, matchy1].itemtype == itemtypelineUD)
        {
            board.Spots[matchx2, matchy2].matchitem = board.Spots[matchx1, matchy1].item;
            board.Spots[matchx2, matchy2].matchtype = itemtypelineLRUD;
            board.Spots[matchx2, matchy2].matchplus = board.Spots[matchx1, matchy1].itemplus;
            board.Spots[matchx2, matchy2].matchextra = board.Spots[matchx1, matchy1].itemextra;
        }
        if (board.Spots[matchx1, matchy1].itemtype == itemtypeexplode)
        {
            board.Spots[matchx2, matchy2].matchitem = board.Spots[matchx1, matchy1].item;
            board.Spots[matchx2, matchy2].matchtype = board.Spots[matchx1, matchy1].itemtype;
            board.Spots[matchx2, matchy2].matchplus = board.Spots[matchx1, matchy1].itemplus;
            board.Spots[matchx2, matchy2].matchextra = board.Spots[matchx1, matchy1].itemextra;
        }

        board.Spots[matchx2, matchy2].curmatchitem = board.Spots[matchx2, matchy2].matchitem;
        board.Spots[matchx2, matchy2].curmatchitemtype = board.Spots[matchx2, matchy2].matchtype;
        board.Spots[matchx2, matchy2].curmatchitemplus = board.Spots[matchx2, matchy2].matchplus;
        board.Spots[matchx2, matchy2].curmatchitemextra = board.Spots[matchx2, matchy2].matchextra;

        if (board.Spots[matchx2, matchy2].matchitem == -1)
        {
            return;
        }

        int i;
        int z;
        for (i = 0; i < 11; i++)
        {
            for (z = 0; z < 11; z++)
            {
                if (board.Spots[i, z].active)
                {
                    if (board.Spots[i, z].status == pieceidle)
                    {
                        if (board.Spots[i, z].blockactive == false)
                        {
                            bool candomatch = false;
                            if (board.Spots[i, z].overactive == false)
                            {
                                candomatch = true;
                            }
                            else
                            {
                                if (overcanmatch[board.Spots[i, z].over] == 1)
                                {
                                    candomatch = true;
                                }
                            }

                            if (candomatch && board.Spots[i, z].item == board.Spots[matchx2, matchy2].matchitem)
                            {
                                initspecialspecial1asolve(board, matchx2, matchy2, i, z);
                                board.Spots[i, z].active = false;
                            }
                        }
                    }
                }
            }
        }
        furtherx1 = matchx1;
        furthery1 = matchy1;
        furtherx2 = matchx2;
        furthery2 = matchy2;
        initspecialspecial1asolve(board, matchx2, matchy2, oldmx2, oldmy2);

        destroypiecesolve(board, matchx2, matchy2, powerflagitems + powerflagblocks, 1, addgoop);


        handlesolveevents(SolveBoard);

        addmovetosolvelist(solvetypemerge, furtherx1, furthery1, furtherx2, furthery2);


    }

    void initspecialspecial1asolve(MVBoard board, int sx, int sy, int tx, int ty)
    {
        bool addgoop = false;
        if (board.Spots[sx, sy].removeactive && board.Spots[sx, sy].remove == removegoopID)
        {
            addgoop = true;
        }
        if (addgoop)
        {
            addgooptopiecesolve(board, tx, ty);
        }
        if (board.Spots[tx, ty].itemtype == itemtypebasic)
        {

            if (board.Spots[sx, sy].curmatchitemtype == itemtypeexplode)
            {
                destroypiecesolve(board, tx, ty, powerflagitems + powerflagblocks, 1, addgoop);
                addsolveevent(solveeventtypeSkull, tx, ty, addgoop);
            }
            else if (board.Spots[sx, sy].curmatchitemtype == itemtypelineLRUD)
            {
                int ran = Random.Range(0, 100);
                if (ran < 50)
                {
                    destroypiecesolve(board, tx, ty, powerflagitems + powerflagblocks, 1, addgoop);
                    addsolveevent(solveeventtypeSnakeLR, tx, ty, addgoop);
                }
                else
                {
                    destroypiecesolve(board, tx, ty, powerflagitems + powerflagblocks, 1, addgoop);
                    addsolveevent(solveeventtypeSnakeUD, tx, ty, addgoop);
                }
            }
            else
            {
                addsolveevent(solveeventtypeSingle, tx, ty, addgoop);
            }
        }
    }
    void mergePUspecial1solvefinal(MVBoard board, int matchx1, int matchy1, int matchx2, int matchy2, bool addgoop)
    {
        int i;
        int z;
        int oldmx1;
        int oldmy1;
        int oldmx2;
        int oldmy2;

        oldmx1 = matchx1;
        oldmy1 = matchy1;
        oldmx2 = matchx2;
        oldmy2 = matchy2;

        board.Spots[oldmx1, oldmy1].active = false;
        board.Spots[oldmx2, oldmy2].active = false;
        board.Spots[oldmx1, oldmy1].gobjP.SetActive(false);
        board.Spots[oldmx2, oldmy2].gobjP.SetActive(false);
        if (board.Spots[matchx1, matchy1].item == itemspecial1 && board.Spots[matchx1, matchy1].itemtype == itemtypespecial1)
        {
            MVSpot tempspot = new MVSpot();

            board.Spots[matchx2, matchy2].swapcopytosolve(tempspot);
            board.Spots[matchx1, matchy1].swapcopytosolve(board.Spots[matchx2, matchy2]);

            tempspot.swapcopytosolve(board.Spots[matchx1, matchy1]);
        }
        board.Spots[matchx2, matchy2].status = piecedestroyerexplode;
        board.Spots[matchx2, matchy2].substatus = 0;
        board.Spots[matchx2, matchy2].matchitem = -1;

        if (matchx1 == -1 || matchy1 == -1)
        {
            return;
        }
        if (board.Spots[matchx1, matchy1].itemtype == itemtypebasic)
        {
            board.Spots[matchx2, matchy2].matchitem = board.Spots[matchx1, matchy1].item;
            board.Spots[matchx2, matchy2].matchtype = board.Spots[matchx1, matchy1].itemtype;
            board.Spots[matchx2, matchy2].matchplus = board.Spots[matchx1, matchy1].itemplus;
            board.Spots[matchx2, matchy2].matchextra = board.Spots[matchx1, matchy1].itemextra;
        }
        if (board.Spots[matchx1, matchy1].itemtype == itemtypelineLR || board.Spots[matchx1, matchy1].itemtype == itemtypelineUD)
        {
            board.Spots[matchx2, matchy2].matchitem = board.Spots[matchx1, matchy1].item;
            board.Spots[matchx2, matchy2].matchtype = itemtypelineLRUD;
            board.Spots[matchx2, matchy2].matchplus = board.Spots[matchx1, matchy1].itemplus;
            board.Spots[matchx2, matchy2].matchextra = board.Spots[matchx1, matchy1].itemextra;
        }
        if (board.Spots[matchx1, matchy1].itemtype == itemtypeexplode)
        {
            board.Spots[matchx2, matchy2].matchitem = board.Spots[matchx1, matchy1].item;
            board.Spots[matchx2, matchy2].matchtype = board.Spots[matchx1, matchy1].itemtype;
            board.Spots[matchx2, matchy2].matchplus = board.Spots[matchx1, matchy1].itemplus;
            board.Spots[matchx2, matchy2].matchextra = board.Spots[matchx1, matchy1].itemextra;
        }
        board.Spots[matchx2, matchy2].curmatchitem = board.Spots[matchx2, matchy2].matchitem;
        board.Spots[matchx2, matchy2].curmatchitemtype = board.Spots[matchx2, matchy2].matchtype;
        board.Spots[matchx2, matchy2].curmatchitemplus = board.Spots[matchx2, matchy2].matchplus;
        board.Spots[matchx2, matchy2].curmatchitemextra = board.Spots[matchx2, matchy2].matchextra;


        board.Spots[matchx1, matchy1].active = false;
        board.Spots[matchx1, matchy1].status = piecedelay;
        board.Spots[matchx1, matchy1].itemtype = itemtypebasic;
        board.Spots[matchx1, matchy1].timer = piecedelaytimeset;
        board.Spots[matchx1, matchy1].marked = 0;
        board.Spots[matchx1, matchy1].gobjP.SetActive(false);


        if (board.Spots[matchx2, matchy2].matchitem == -1)
        {
            return;
        }

        for (i = 0; i < 11; i++)
        {
            for (z = 0; z < 11; z++)
            {
                if (board.Spots[i, z].active)
                {
                    if (board.Spots[i, z].status == pieceidle)
                    {
                        if (board.Spots[i, z].blockactive == false)
                        {
                            bool candomatch = false;
                            if (board.Spots[i, z].overactive == false)
                            {
                                candomatch = true;
                            }
                            else
                            {
                                if (overcanmatch[board.Spots[i, z].over] == 1)
                                {
                                    candomatch = true;
                                }
                            }

                            if (candomatch && board.Spots[i, z].item == board.Spots[matchx2, matchy2].matchitem)
                            {
                                initspecialspecial1asolve(board, matchx2, matchy2, i, z);
                                board.Spots[i, z].active = false;
                                board.Spots[i, z].gobjP.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        destroypiecesolve(board, matchx2, matchy2, powerflagitems + powerflagblocks, 1, addgoop);


    }

    void processsolveeventSpecial1(MVBoard board)
    {
        int randomx;
        int randomy;
        int basicx = -1;
        int basicy = -1;
        int count = maxnewpoisoncount;
        while (true)
        {
            randomx = Random.Range(0, 9) + 1;
            randomy = Random.Range(0, 9) + 1;
            if (board.Spots[randomx, randomy].active && board.Spots[randomx, randomy].status == pieceidle && board.Spots[randomx, randomy].itemtype == itemtypebasic && board.Spots[randomx, randomy].item < 8)
            {
                basicx = randomx;
                basicy = randomy;
                break;
            }
            count -= 1;
            if (count < 1)
            {
                break;
            }
        }
        if (basicx == -1)
        {
            int tempx;
            int tempy;
            tempx = solveeventx[solveevent];
            tempy = solveeventy[solveevent];
            board.Spots[tempx, tempy].active = false;
            if (board.Spots[tempx, tempy].gobjP != null)
            {
                board.Spots[tempx, tempy].gobjP.SetActive(false);
            }
            destroypiecesolve(board, tempx, tempy, powerflagitems + powerflagblocks, 1, solveeventaddgoop[solveevent]);
            print("trapped no second piece for special 1");
            return;
        }
        int midx;
        int midy;
        midx = solveeventx[solveevent];
        midy = solveeventy[solveevent];

        board.Spots[midx, midy].matchitem = -1;

        board.Spots[midx, midy].matchitem = board.Spots[basicx, basicy].item;
        board.Spots[midx, midy].matchtype = board.Spots[basicx, basicy].itemtype;
        board.Spots[midx, midy].matchplus = board.Spots[basicx, basicy].itemplus;
        board.Spots[midx, midy].matchextra = board.Spots[basicx, basicy].itemextra;


        board.Spots[midx, midy].curmatchitem = board.Spots[midx, midy].matchitem;
        board.Spots[midx, midy].curmatchitemtype = board.Spots[midx, midy].matchtype;
        board.Spots[midx, midy].curmatchitemplus = board.Spots[midx, midy].matchplus;
        board.Spots[midx, midy].curmatchitemextra = board.Spots[midx, midy].matchextra;
        int i;
        int z;
        for (i = 0; i < 11; i++)
        {
            for (z = 0; z < 11; z++)
            {
                if (board.Spots[i, z].active)
                {
                    if (board.Spots[i, z].status == pieceidle)
                    {
                        if (board.Spots[i, z].blockactive == false)
                        {
                            bool candomatch = false;
                            if (board.Spots[i, z].overactive == false)
                            {
                                candomatch = true;
                            }
                            else
                            {
                                if (overcanmatch[board.Spots[i, z].over] == 1)
                                {
                                    candomatch = true;
                                }
                            }

                            if (candomatch && board.Spots[i, z].item == board.Spots[midx, midy].matchitem)
                            {
                                initspecialspecial1asolve(board, midx, midy, i, z);
                                board.Spots[i, z].active = false;
                                if (board.Spots[i, z].gobjP != null)
                                {
                                    board.Spots[i, z].gobjP.SetActive(false);
                                }
                            }
                        }
                    }
                }
            }
        }

        board.Spots[midx, midy].active = false;
        if (board.Spots[midx, midy].gobjP != null)
        {
            board.Spots[midx, midy].gobjP.SetActive(false);
        }
        destroypiecesolve(board, midx, midy, powerflagitems + powerflagblocks, 1, solveeventaddgoop[solveevent]);

    }

    /// <summary>
    /// A mimic hit while solving: as in play, it picks a random idle basic potion of a colour other
    /// than its own (itemextra) and turns every potion of that colour into its own colour, then goes.
    /// </summary>
    void processsolveeventSpecial2(MVBoard board)
    {
        int randomx;
        int randomy;
        int basicx = -1;
        int basicy = -1;
        int count = 1500;
        int midx = solveeventx[solveevent];
        int midy = solveeventy[solveevent];
        while (true)
        {
            randomx = Random.Range(0, 9) + 1;
            randomy = Random.Range(0, 9) + 1;
            if (board.Spots[randomx, randomy].active && board.Spots[randomx, randomy].status == pieceidle && board.Spots[randomx, randomy].itemtype == itemtypebasic && board.Spots[randomx, randomy].item < 8 && board.Spots[randomx, randomy].item != board.Spots[midx, midy].itemextra)
            {
                basicx = randomx;
                basicy = randomy;
                break;
            }
            count -= 1;
            if (count < 1)
            {
                break;
            }
        }
        if (basicx != -1)
        {
            board.Spots[midx, midy].curmatchitem = board.Spots[basicx, basicy].item;
            board.Spots[midx, midy].curmatchitemtype = board.Spots[basicx, basicy].itemtype;
            board.Spots[midx, midy].curmatchitemplus = board.Spots[basicx, basicy].itemplus;
            board.Spots[midx, midy].curmatchitemextra = board.Spots[midx, midy].itemextra;
            for (int i = 0; i < 11; i++)
            {
                for (int z = 0; z < 11; z++)
                {
                    if (board.Spots[i, z].active && board.Spots[i, z].status == pieceidle && !board.Spots[i, z].blockactive && (!board.Spots[i, z].overactive || overcanmatch[board.Spots[i, z].over] == 1) && board.Spots[i, z].item == board.Spots[midx, midy].curmatchitem)
                    {
                        initspecialspecial2solve(board, midx, midy, i, z);
                    }
                }
            }
        }

        board.Spots[midx, midy].active = false;
        if (board.Spots[midx, midy].gobjP != null)
        {
            board.Spots[midx, midy].gobjP.SetActive(false);
        }
        destroypiecesolve(board, midx, midy, powerflagitems + powerflagblocks, 1, solveeventaddgoop[solveevent]);
    }
}
