/*
 * Lays a uniform grid of PathGrid cells over a Unity terrain and offers A* path search, cell
 * bookkeeping for scene objects and spatial queries on it. Awake reads the Terrain on the same
 * GameObject, and initAStarData builds cells gridSize units wide over the terrain minus a
 * mMapFrame border on each side. setLiveGridBlock applies putRangeGrid/clearRangeGrid over a 3x3
 * block around an object's cell, while setBuildStaticGridBlock handles the cells inside a rotated
 * box collider; most queries likewise test a cell together with its eight neighbours. startFind
 * runs a binary-heap A* that keeps its working values (opFlag, gv, hv, fv, parent) on the shared
 * cells, so searches must never overlap. PathRequests are run at once or queued and drained a few
 * per tick by Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using App.Effects;

/// <summary>
/// AStar算法寻路地形
/// 
/// AStar大格子战斗寻路工具类
/// </summary>
public class xdAIGridPathFind : MonoBehaviour
{
    /// <summary>
    /// Base number of queued requests Update runs per timer tick; one more is added for every full
    /// 15 requests waiting.
    /// </summary>
    public static readonly int UPDATE_SEARCH_NUM = 1;
    /// <summary>
    /// 每格大小    
    /// </summary>
    public static readonly float GRIDSIZE = 0.25f;

    /// <summary>
    /// Half a cell, 0.125 world units. isLineHaveBlockGrid samples a segment at this spacing,
    /// giving about two samples per cell width.
    /// </summary>
    public static readonly float HALFGRIDSIZE= GRIDSIZE*0.5f;
    /// <summary>
    /// 0.25 * 1.5 * sqrt(2) is about 0.53, half the diagonal of a 3x3 block of cells whose side is
    /// 0.75.
    /// </summary>
    public static readonly float GRID9TAG = GRIDSIZE*1.5f*Mathf.Sqrt(2);

    /// <summary>
    /// Singleton reference: set in Awake or by the Instance lookup, and cleared in destroySelf.
    /// </summary>
    public static xdAIGridPathFind Inst;
    //check
    public bool checkBlockFlag = false;

    //大格子大小
    public float gridSize = GRIDSIZE;

    /// <summary>
    /// 地图属性
    /// </summary>
    Terrain mTerrain;
    TerrainData mTerrainData;
    /// <summary>
    /// Border width from sceneZoneManager.MAPFRAME. It is trimmed from every edge of the terrain
    /// before cells are laid out, so the grid origin is the terrain position moved in by this
    /// amount in x and z.
    /// </summary>
    float mMapFrame;
    /// <summary>
    /// 地图宽度格子数
    /// </summary>
    public int mMapWd;
    /// <summary>
    /// 地图高度格子数
    /// </summary>
    public int mMapHt;

    /// <summary>
    /// 起始搜索点
    /// </summary>
    int mStartX;
    /// <summary>
    /// 起始搜索点
    /// </summary>
    int mStartY;
    /// <summary>
    /// 目标搜索点
    /// </summary>
    int mEndX;
    /// <summary>
    /// 目标搜索点
    /// </summary>
    int mEndY;

    /// <summary>
    /// 二维array
    /// </summary>
    public PathGrid[,] grids;

    /// <summary>
    /// 实体错误集合
    /// </summary>
    PathGrid mNullGrid = new PathGrid();
    /// <summary>
    /// 搜索开启列表
    /// </summary>
    List<PathGrid> mOpenList = new List<PathGrid>(0);
    /// <summary>
    /// 搜索关闭列表
    /// 需要在搜索结束后重置数据
    /// </summary>
    List<PathGrid> mCloseList = new List<PathGrid>(0);

    /// <summary>
    /// 记录临时计算列表
    /// </summary>
    List<PathGrid> mNoBlockCalcList = new List<PathGrid>(0);
    /// <summary>
    /// Scratch list for getNoStaticGrid: candidate cells gathered on each call before the random
    /// picks are made.
    /// </summary>
    List<PathGrid> mCalcGridList = new List<PathGrid>(0);
    //TEMP8BLOCK
    bool mOldReal;
    /// <summary>
    /// Set by testRoad when the search ends on a blocked cell next to the search's target object;
    /// startFind then leaves that final cell out of the returned path.
    /// </summary>
    bool isIgnoreBlock;
    /// <summary>
    /// Saved isBlock values of the start cell's eight neighbours, indexed like arraySearchNbh. With
    /// mOldReal this holds a single saved state, so tempCover8Block(true) and
    /// tempCover8Block(false) must pair up with no other search in between.
    /// </summary>
    bool[] mCal8Buff = new bool[8];
    
    /// <summary>
    /// 记录将要搜索路线列表
    /// *必须下次搜索时board重置
    /// </summary>
    List<PathRequest> mlistApplySearchRoad = new List<PathRequest>(0);
    /// <summary>
    /// 应用时间间隔
    /// </summary>
    float mApplySearchRoadTime = 0.02f;
    /// <summary>
    /// 累计应用间隔时间
    /// </summary>
    float mApplySearchRoadAccTime = 0f;
    /// <summary>
    /// 获得实例
    /// </summary>
    public static xdAIGridPathFind Instance
    {
        get
        {
            // Lazy lookup: finds the GameObject named "mainMap" and takes its xdAIGridPathFind
            // component, adding one if it has none. AddComponent on an active object runs Awake at
            // once, and Awake needs a Terrain on that same object.
            if (!Inst)
            {
                GameObject mainMap = GameObject.Find("mainMap");
                if (mainMap)
                {
                    Inst = mainMap.GetComponent<xdAIGridPathFind>();
                }
                if (!Inst)
                {
                    Inst = mainMap.gameObject.AddComponent<xdAIGridPathFind>();
                }
            }
            return Inst;
        }
    }

    /// <summary>
    /// 初始化计算数据
    ///world  -(w/2)-(w/2)破开天空
    ///   +----+
    ///   |    |
    ///   | + h|
    ///   +-m--+
    ///   wld*0.5
    /// </summary>
    void initAStarData()
    {
        mMapFrame = sceneZoneManager.MAPFRAME;
        mNullGrid.x = -1;
        mNullGrid.y = -1;
        // Grid origin is the terrain position moved in by the frame in x and z; y is kept from the
        // terrain.
        Vector3 wldPos = mTerrain.GetPosition();
        wldPos.x = wldPos.x + mMapFrame;
        wldPos.z = wldPos.z + mMapFrame;
        // Cell counts round up, so a partial strip at the far edge still gets a column or row.
        // Example: terrain 100 wide, frame 10, gridSize 0.25 gives (100 - 20) / 0.25 = 320
        // columns.
        mMapWd = Mathf.CeilToInt((mTerrainData.size.x-mMapFrame*2) / gridSize);
        mMapHt = Mathf.CeilToInt((mTerrainData.size.z - mMapFrame * 2) / gridSize);
        grids = new PathGrid[mMapWd, mMapHt];
        for (int i = 0; i < mMapWd; i++)
        {
            for (int j = 0; j < mMapHt; j++)
            {
                grids[i, j] = new PathGrid();
                grids[i, j].x = i;
                grids[i, j].y = j;
                // wldLeftUpPos is the lower-x, lower-z corner of cell (i, j), and wldRightDownPos
                // is one gridSize further on each axis; the centre is their midpoint. Example:
                // cell (2, 3) spans origin + (0.5, 0.75) to origin + (0.75, 1.0), centre origin +
                // (0.625, 0.875).
                grids[i, j].wldLeftUpPos = wldPos;
                grids[i, j].wldLeftUpPos.x += i*gridSize;
                grids[i, j].wldLeftUpPos.z += j*gridSize;

                grids[i, j].wldRightDownPos = wldPos;
                grids[i, j].wldRightDownPos.x += (i+1) * gridSize;
                grids[i, j].wldRightDownPos.z += (j + 1) * gridSize;

				grids[i, j].wldCenterPos =Vector3.Lerp(grids[i, j].wldLeftUpPos,grids[i, j].wldRightDownPos,0.5f);
                // Every cell holds a reference to the whole shared array.
                grids[i, j].gridList = grids;
            }
        }
    }

    /// <summary>
    /// 销毁自己
    /// </summary>
    public void destroySelf()
    {
        // Calls A() on every cell, drops the grid, open and close lists and the terrain
        // references, and clears Inst so the next Instance access looks the component up again.
        // Searches can't run on this instance afterwards.
        for (int i = 0; i < mMapWd; i++)
        {
            for (int j = 0; j < mMapHt; j++)
            {
                grids[i, j].A();
                grids[i, j] = null;
            }
        }
        grids = null;
        mNullGrid.A();
        mOpenList.Clear();
        mCloseList.Clear();
        mOpenList = null;
        mCloseList = null;

        mTerrain = null;
        mTerrainData = null;
        Inst = null;
    }

    /// <summary>
    /// 获得格子
    /// 负数代表错误返回nullgrid对象
    /// </summary>
    /// <param name="i"></param>
    /// <param name="j"></param>
    /// <returns></returns>
    public PathGrid getXDGrid(int i, int j)
    {
        // Negative indexes return the shared mNullGrid at (-1, -1); the upper bounds are not
        // checked here.
        if (i < 0 || j < 0) { return mNullGrid; }
        return grids[i, j];
    }

    /// <summary>
    /// 搜索附近没遮挡的格子，用来处理那些目标格子被遮挡的攻击
    /// 注意遮挡计算时是2*2,所以遮挡的周围一圈是可以站立的
    /// </summary>
    /// <returns></returns>
    public void searchNearbyNoBlockGrid(Vector3 wldPos, List<PathGrid> recordGrids, int needNumGrid)
    {
        // Collects up to needNumGrid cells near wldPos whose whole 3x3 block has no isBlock cell.
        // With needNumGrid below 1 the method returns at once, without even clearing recordGrids.
        if (needNumGrid < 1)
        {
            return;
        }
        recordGrids.Clear();
        Vector2 tmpGrid = this.transWorldPosToGridPos(wldPos);
        // transWorldPosToGridPos clamps into the grid, so this index is in range once grids
        // exists.
        PathGrid tmpPosGrid = grids[(int)tmpGrid.x, (int)tmpGrid.y];
        // The centre cell is taken first when its own 3x3 block is clear.
        if (!isRangeGrid(tmpPosGrid))
        {
            recordGrids.Add(tmpPosGrid);
            needNumGrid--;
            if (needNumGrid < 1)
            {
                return;
            }
        }
        //....从中心格子开始向周围左下上右计算,
        //去的值为数组的xy, 遍历的值是数组的xy,边界值横竖错着用
        //二阶安全范围开始
        int distend = 26;
        int[] waveXX = new int[2];
        int[] waveYY = new int[2];
        mNoBlockCalcList.Clear();
        // i runs 7, 9, ... 25, ten passes, and only bounds the loop; iDelta is the ring's
        // Chebyshev distance from the centre, 3, 5, ... 21. Each pass walks the square outline at
        // that distance: for iDelta 3 the top and bottom edges give 2 x 7 cells and the sides 2 x
        // 5, 24 cells in all.
        for (int i = 7, iDelta = 3; i < distend; i += 2, iDelta += 2)
        {
            waveXX[0] = tmpPosGrid.x - iDelta;
            waveXX[1] = tmpPosGrid.x + iDelta;
            waveYY[0] = tmpPosGrid.y - iDelta;
            waveYY[1] = tmpPosGrid.y + iDelta;
            //水平的两条边，根据Y坐标从下到上依次向右计算
            for (int j = 0; j < 2; j++)
            {
                if (waveYY[j] > -1 && waveYY[j] < mMapHt)
                {
                    for (int k = waveXX[0], ke = waveXX[1] + 1; k < ke; k++)
                    {
                        if (k > -1 && k < mMapWd)
                        {
                            PathGrid tmpGrid1 = grids[k, waveYY[j]];
                            // isRangeGrid false means the candidate and its neighbours are all
                            // clear. Once accepted, the candidate's 3x3 is set blocked, so later
                            // candidates within two cells fail this test and the picks end up at
                            // least three cells apart.
                            if (!isRangeGrid(tmpGrid1))
                            {
                                //标记为有遮挡阻挡了格子，防止同方向出现碰撞物格子，删除N次
                                fillRangeGrid(tmpGrid1, true);

                                mNoBlockCalcList.Add(tmpGrid1);
                                recordGrids.Add(tmpGrid1);
                                needNumGrid--;
                                if (needNumGrid < 1)
                                {
                                    // Before returning, the temporary marks are undone. Writing
                                    // false restores the earlier state exactly, because every
                                    // marked cell lay in a block that isRangeGrid had just found
                                    // fully clear.
                                    for (int ki = 0; ki < mNoBlockCalcList.Count; ki++)
                                    {
                                        tmpGrid1 = mNoBlockCalcList[ki];
                                        fillRangeGrid(tmpGrid1, false);
                                    }
                                    mNoBlockCalcList.Clear();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            //垂直的两条边，根据X坐标从左到右依次向下计算
            //水平线两端已经算过了,所以X坐标+1越界-1
            waveYY[0]++;
            waveYY[1]--;
            // The side edges skip the two corner rows already visited by the top and bottom edges,
            // because waveYY was pulled in by one.
            for (int m = 0; m < 2; m++)
            {
                if (waveXX[m] > -1 && waveXX[m] < mMapWd)
                {
                    for (int n = waveYY[0], ne = waveYY[1] + 1; n < ne; n++)
                    {
                        if (n > -1 && n < mMapHt)
                        {
                            PathGrid tmpGrid1 = grids[waveXX[m], n];
                            if (!isRangeGrid(tmpGrid1))
                            {
                                //标记为有遮挡阻挡了格子，防止同方向出现碰撞物格子，删除N次
                                fillRangeGrid(tmpGrid1, true);

                                mNoBlockCalcList.Add(tmpGrid1);
                                recordGrids.Add(tmpGrid1);
                                needNumGrid--;
                                if (needNumGrid < 1)
                                {
                                    for (int li = 0; li < mNoBlockCalcList.Count; li++)
                                    {
                                        tmpGrid1 = mNoBlockCalcList[li];
                                        fillRangeGrid(tmpGrid1, false);
                                    }
                                    mNoBlockCalcList.Clear();
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Reached when fewer than the needed clear cells exist out to distance 21; recordGrids
        // keeps what was found and the marks are removed the same way.
        for (int ri = 0; ri < mNoBlockCalcList.Count; ri++)
        {
            fillRangeGrid(mNoBlockCalcList[ri], false);
        }
        mNoBlockCalcList.Clear();
    }

    /// <summary>
    /// 搜索自身场景格子附近是否没遮挡的格子，给紧贴着，重合的实体用
    /// 注意遮挡计算时是2*2,所以遮挡的周围一圈是可以站立的
    /// </summary>
    /// <returns></returns>
    public PathGrid searchNearbyNoBlockGrid(SceneObject myzone, SceneObject target)
    {
        // Returns null when either object has no cell, meaning a negative inGridX or inGridY.
        if (myzone.inGridX < 0 || myzone.inGridY < 0 || target.inGridX < 0 || target.inGridY < 0)
        {
            return null;
        }
        PathGrid tmpReturn = null;

        //....从中心格子开始向周围左下上右计算,
        //去的值为数组的xy, 遍历的值是数组的xy,边界值横竖错着用
        //二阶安全范围开始
        PathGrid tmpChild;
        SceneObject tmpChaildObject;
        
        // Rings are centred on myzone's cell but ranked by squared grid distance to target's cell.
        // Example: myzone at (10, 10) and target at (12, 10): on ring 3, cell (13, 10) scores 1
        // and beats (12, 13), which scores 9. Ties keep the first cell visited.
        PathGrid tmpPosGrid = grids[myzone.inGridX, myzone.inGridY];
        int tmpSqrtDist;
        int sqrtMinDist = 999999999;
        int distend = 26;
        int[] waveXX = new int[2];
        int[] waveYY = new int[2];
        int absm, absn;
        // delta only bounds the loop at ten rings; deltadelta is the ring distance, 3 up to 21.
        int delta = 7;
        int deltadelta = 3;
        while (delta < distend)
        {
            waveXX[0] = tmpPosGrid.x - deltadelta;
            waveXX[1] = tmpPosGrid.x + deltadelta;
            waveYY[0] = tmpPosGrid.y - deltadelta;
            waveYY[1] = tmpPosGrid.y + deltadelta;
            //水平的两条边，根据Y坐标从下到上依次向右计算
            for (int i = 0; i < 2; i++)
            {
                if (waveYY[i] > -1 && waveYY[i] < mMapHt)
                {
                    for (int j = waveXX[0], je = waveXX[1] + 1; j < je; j++)
                    {
                        if (j > -1 && j < mMapWd)
                        {
                            // Candidates go through isRangeGridOutOfSelf with target as the object
                            // to leave out, so only blocks reported for other objects reject a
                            // cell.
                            tmpChild = grids[j, waveYY[i]];
                            //判定为无碰撞信息，且没有重合实体碰撞
                            if (!isRangeGridOutOfSelf(tmpChild, target, out tmpChaildObject))
                            {
                                absm = target.inGridX - tmpChild.x;
                                absn = target.inGridY - tmpChild.y;
                                tmpSqrtDist = (absm * absm) + (absn * absn);
                                if (tmpSqrtDist < sqrtMinDist)
                                {
                                    tmpReturn = tmpChild;
                                    sqrtMinDist = tmpSqrtDist;
                                }
                            }
                        }
                    }
                }
            }
            waveYY[0]++;
            waveYY[1]--;
            for (int i = 0; i < 2; i++)
            {
                if (waveXX[i] > -1 && waveXX[i] < mMapWd)
                {
                    for (int j = waveYY[0], je = waveYY[1] + 1; j < je; j++)
                    {
                        if (j > -1 && j < mMapHt)
                        {
                            tmpChild = grids[waveXX[i], j];
                            if (!isRangeGridOutOfSelf(tmpChild, target, out tmpChaildObject))
                            {
                                absm = target.inGridX - tmpChild.x;
                                absn = target.inGridY - tmpChild.y;
                                tmpSqrtDist = (absm * absm) + (absn * absn);
                                if (tmpSqrtDist < sqrtMinDist)
                                {
                                    tmpReturn = tmpChild;
                                    sqrtMinDist = tmpSqrtDist;
                                }
                            }
                        }
                    }
                }
            }
            // The search stops after the first ring that produced any candidate, even if a farther
            // ring holds a cell nearer to target.
            if (tmpReturn != null)
            {
                return tmpReturn;
            }
            delta += 2;
            deltadelta += 2;
        }
        return tmpReturn;
    }

    /// <summary>
    /// 一条线上是否有阻挡格子
    /// </summary>
    /// <returns></returns>
    public bool isLineHaveBlockGrid(SceneObject znSelf, Vector3 srcWldPos, Vector3 dstWldPos)
    {
        // With no cell for znSelf, isRangeGridOutOfSelf would report nothing, so the method
        // answers false at once.
        if (znSelf.inGridX < 0 || znSelf.inGridY < 0)
        {
            return false;
        }
        float lerpwait = 0f;
        float dist = (srcWldPos - dstWldPos).magnitude;
        // Sample count is floor(dist / 0.125) + 1. Example: dist 0.5 gives 5 samples at t = 0.25,
        // 0.5, 0.75, 1.0 and 1.25; Vector3.Lerp clamps t to 1, so the last sample lies on
        // dstWldPos. srcWldPos itself is never sampled, and points under 0.125 apart return false
        // without any test.
        int counter = Mathf.FloorToInt(dist / HALFGRIDSIZE);
        SceneObject outObj = null;
        if (counter > 0)
		{
            int mynumX = -111;int mynumY = -111;
			counter++;
            for (int counteri = 0; counteri < counter; counteri++)
            {
                lerpwait += HALFGRIDSIZE;
                Vector3 mWldPos = Vector3.Lerp(srcWldPos, dstWldPos, lerpwait / dist);
                Vector2 tmpGrid2 = this.transWorldPosToGridPos(mWldPos);
                int gridnumX = (int)tmpGrid2.x; int gridnumY = (int)tmpGrid2.y;
                PathGrid tempgrid = grids[gridnumX,gridnumY];
                // Consecutive samples in the same cell are tested once; each new cell is checked,
                // together with its neighbours, through isRangeGridOutOfSelf, leaving znSelf out.
                if(gridnumX!=mynumX||gridnumY!=mynumY){
                    mynumX = gridnumX; mynumY = gridnumY;
                    if (this.isRangeGridOutOfSelf(tempgrid, znSelf, out outObj))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 搜索攻击范围内是否可以看到对方
    /// </summary>
    public bool isViewWithLiveTargetGrid(SceneObject zoneobject, SceneObject tartgetzone, float viewsqrdist)
    {
        // viewsqrdist arrives as a plain distance: it is raised by one and then squared, so 3
        // becomes 16. It is compared with squared horizontal distances, since y is zeroed before
        // each subtraction.
        viewsqrdist += 1;
        viewsqrdist = viewsqrdist * viewsqrdist;//这样90度才有正好的边
        Vector3 tmpWorldPosTarget;
        Vector3 tmpWorldPosSelf;
        Vector3 tmpVector;
        // First direction: from the target's position, shifted by its viewWithTargetOffset when
        // enabled, to the cells around zoneobject.
        Vector3 tmpWorldPosRight = tartgetzone.obj.transform.position;
        if (tartgetzone.openViewWithTargetOffset) { tmpWorldPosRight += tartgetzone.viewWithTargetOffset; }
        PathGrid tmpGrid = null;
        // An object without a cell falls back to the cell under footLogic.footMan's position.
        if (zoneobject.inGridX < 0 || zoneobject.inGridY < 0)
        {
            Vector2 tmpGrid2 = Instance.transWorldPosToGridPos(zoneobject.footLogic.footMan.transform.position);
            tmpGrid = grids[(int)tmpGrid2.x, (int)tmpGrid2.y];
        }
        else { tmpGrid = grids[zoneobject.inGridX, zoneobject.inGridY]; }

        //ZONE周围格子一定数量为活的就可以视野到
        if (zoneobject.mIsLiveLive)
        {
            // Only the eight neighbour centres are measured, not the cell itself; the first one
            // within range makes the answer true.
            for (int k = 0; k < 8; k++)
            {
                int x = tmpGrid.x + GridDirections.arraySearchNbh[k, 0];
                int y = tmpGrid.y + GridDirections.arraySearchNbh[k, 1];
                if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
                {
                    PathGrid temp9Grid1 = grids[x, y];
                        tmpWorldPosTarget = temp9Grid1.wldCenterPos; tmpWorldPosSelf = tmpWorldPosRight;
                        tmpWorldPosTarget.y = tmpWorldPosSelf.y = 0;
                        tmpVector = tmpWorldPosTarget - tmpWorldPosSelf;
                        if (tmpVector.sqrMagnitude < viewsqrdist)
                        {
                            return true;
                        }
                }
            }
        }
        else
        {
            // Objects whose mIsLiveLive is false are measured through their buildBlockList cells
            // instead, with the already squared range.
            if (this.isViewWithBuildTargetGrid(zoneobject, tartgetzone, viewsqrdist))
            {
                return true;
            }
        }

        //左
        tmpWorldPosRight = zoneobject.obj.transform.position;
        // Second direction swaps the roles: from zoneobject's position, shifted against the
        // target's offset, to the cells around tartgetzone.
        if (tartgetzone.openViewWithTargetOffset) { tmpWorldPosRight -= tartgetzone.viewWithTargetOffset; }
        if (tartgetzone.inGridX < 0 || tartgetzone.inGridY < 0)
        {
            Vector2 tmpGrid2 = Instance.transWorldPosToGridPos(tartgetzone.footLogic.footMan.transform.position);
            tmpGrid = grids[(int)tmpGrid2.x, (int)tmpGrid2.y];
        }
        else { tmpGrid = grids[tartgetzone.inGridX, tartgetzone.inGridY]; }
        if (tartgetzone.mIsLiveLive)
        {
            //ZONE周围格子一定数量为活的就可以视野到
            for (int i = 0; i < 8; i++)
            {
                int x = tmpGrid.x + GridDirections.arraySearchNbh[i, 0];
                int y = tmpGrid.y + GridDirections.arraySearchNbh[i, 1];
                if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
                {
                    PathGrid temp9Grid = grids[x, y];
                        tmpWorldPosTarget = temp9Grid.wldCenterPos; tmpWorldPosSelf = tmpWorldPosRight;
                        tmpWorldPosTarget.y = tmpWorldPosSelf.y = 0;
                        tmpVector = tmpWorldPosTarget - tmpWorldPosSelf;
                        if (tmpVector.sqrMagnitude < viewsqrdist)
                        {
                            return true;
                        }
                }
            }
        }
        else
        {
            // Arguments are swapped here so that tartgetzone's building cells are measured from
            // zoneobject's position.
            if (this.isViewWithBuildTargetGrid(tartgetzone, zoneobject, viewsqrdist))
            {
                return true;
            }
        }
        // False only when neither direction found a cell within range.
        return false;
    }

    /// <summary>
    /// 搜索攻击范围内是否可以看到对方
    /// </summary>
    public bool isViewWithBuildTargetGrid(SceneObject zoneobject, SceneObject tartgetzone, float viewsqrdist)
    {
        // viewsqrdist is used as given, already squared. Each cell in zoneobject.buildBlockList is
        // measured on the horizontal plane from the target point; an empty list gives false.
        Vector3 tmpWorldPosTarget;
        Vector3 tmpWorldPosSelf;
        Vector3 tmpWorldPosRight = tartgetzone.obj.transform.position;
        if (tartgetzone.openViewWithTargetOffset) { tmpWorldPosRight += tartgetzone.viewWithTargetOffset; }
        for (int i = 0; i < zoneobject.buildBlockList.Count; i++)
        {
            tmpWorldPosTarget = zoneobject.buildBlockList[i].wldCenterPos; tmpWorldPosSelf = tmpWorldPosRight;
            tmpWorldPosTarget.y = tmpWorldPosSelf.y = 0;
            if ((tmpWorldPosTarget - tmpWorldPosSelf).sqrMagnitude < viewsqrdist)//这样90度才有正好的边
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 创建/删除实体
    /// </summary>
    public bool setLiveGridBlock(SceneObject znObj, int x, int y, bool isBlock)
    {
        // Placing (isBlock true) moves znObj onto cell (x, y): negative coordinates return false,
        // and the same cell returns true with nothing changed.
        if (isBlock)
        {
            if (x < 0 || y < 0)
            {
                return false;
            }
            if (x == znObj.inGridX && y == znObj.inGridY) { return true; }
            PathGrid curGrid = grids[x, y];
            if (znObj.inGridX > -1 && znObj.inGridY > -1)
            {
                PathGrid oldGrid = grids[znObj.inGridX, znObj.inGridY];
                // The old 3x3 block is cleared before the new one is applied, so cells shared by
                // both blocks end up with the new record.
                this.clearRangeGrid(oldGrid, znObj);
            }
            this.putRangeGrid(curGrid, znObj);
            znObj.inGridX = curGrid.x;
            znObj.inGridY = curGrid.y;
            return true;
        }
        else
        {
            // Removing an object that has no cell returns false; otherwise its block is cleared
            // and both coordinates are reset to -1.
            if (znObj.inGridX < 0 || znObj.inGridY < 0)
            {
                return false;
            }
            this.clearRangeGrid(grids[znObj.inGridX, znObj.inGridY], znObj);
            znObj.inGridX = -1;
            znObj.inGridY = -1;
            return true;
        }
    }
    /// <summary>
    /// 创建建筑体门阻挡
    /// </summary>
    public void setBuildStaticGridBlock(SceneObject znObj, bool isBlock)
    {
        GameObject go = znObj.obj;
        if (!go) { return; }

        Bounds mBound;
        Vector3 wldMinPos, wldMaxPos;
        Vector2 minMapGridPos, maxMapGridPos;
        BoxCollider boxCld;

        int gridX = 0, gridY = 0;
        PathGrid curGrid;
        if (isBlock)
        {
            // The candidate range is an axis-aligned box of the bounds' size centred on the
            // transform position, not on the bounds centre.
            mBound = znObj.BoundsCollider.bounds;
            wldMinPos = new Vector3(go.transform.position.x - mBound.size.x * 0.5f, 0, go.transform.position.z - mBound.size.z * 0.5f);
            wldMaxPos = new Vector3(go.transform.position.x + mBound.size.x * 0.5f, 0, go.transform.position.z + mBound.size.z * 0.5f);
            minMapGridPos = this.transWorldPosToGridPos(wldMinPos);
            maxMapGridPos = this.transWorldPosToGridPos(wldMaxPos);
            // inGridXWidth and inGridYHeight hold one past the last column and row and serve as
            // exclusive loop ends. Example: columns 10 to 14 store inGridX 10 and inGridXWidth 15.
            znObj.inGridX = (int)minMapGridPos.x;
            znObj.inGridY = (int)minMapGridPos.y;
            znObj.inGridXWidth = (int)maxMapGridPos.x + 1;
            znObj.inGridYHeight = (int)maxMapGridPos.y + 1;
            // The cast throws InvalidCastException when BoundsCollider is not a BoxCollider.
            boxCld = (BoxCollider)znObj.BoundsCollider;
            for (gridX = znObj.inGridX; gridX < znObj.inGridXWidth; gridX++)
            {
                for (gridY = znObj.inGridY; gridY < znObj.inGridYHeight; gridY++)
                {
                    if (gridX > -1 && gridX < mMapWd && gridY > -1 && gridY < mMapHt)
                    {
                        curGrid = grids[gridX, gridY];
                        //转换为本地坐标，本地生效碰撞区大小，允许旋转
                        Vector3 localPos = boxCld.transform.worldToLocalMatrix.MultiplyVector(curGrid.wldCenterPos) + (Vector3)boxCld.transform.worldToLocalMatrix.GetColumn(3);
                        // The cell centre has been moved into collider local space (direction part
                        // plus the translation column, the same as MultiplyPoint3x4), so rotation
                        // and scale are accounted for. The test uses center plus or minus extents
                        // on x and z only, with strict comparisons, so a centre exactly on an edge
                        // is left out.
                        Vector3 extentsTopRight = (boxCld.center + boxCld.extents);
                        Vector3 extentsBottomLeft = (boxCld.center - boxCld.extents);
                        //针对boxCld只考虑XZ边界，考虑y就判不到了
                        if (localPos.x > extentsBottomLeft.x && localPos.x < extentsTopRight.x && localPos.z > extentsBottomLeft.z && localPos.z < extentsTopRight.z)
                        {
                            // Each inside cell gets A(znObj) and is listed in buildBlockList, so
                            // the removal branch visits exactly these cells.
                            curGrid.A(znObj);
                            znObj.buildBlockList.Add(curGrid);
                        }
                    }
                }
            }
        }
        else
        {
            curGrid = null;
            // Removal calls a(znObj) on every listed cell, resets the four grid fields to -1 and
            // empties the list.
            for (int i = 0; i < znObj.buildBlockList.Count; i++)
            {
                curGrid = znObj.buildBlockList[i];
                curGrid.a(znObj);
            }
            znObj.inGridX = -1;
            znObj.inGridY = -1;
            znObj.inGridXWidth = -1;
            znObj.inGridYHeight = -1;
            znObj.buildBlockList.Clear();
        }
    }

    /// <summary>
    /// 获得一定半径范围内无静态建筑格子
    /// </summary>
    public void getNoStaticGrid(Vector3 tmpWldPos, float tmpRadius, List<PathGrid> tmpReturn, int numGrid)
    {
        // The area is a square of side tmpRadius, with half-extent 0.5 * tmpRadius. Example:
        // radius 2 around p covers p.x - 1 to p.x + 1 and p.z - 1 to p.z + 1.
        Vector3 leftup = new Vector3(-0.5f, 0f, 0.5f);
        leftup = (leftup * tmpRadius) + tmpWldPos;
        Vector3 rightdown = new Vector3(0.5f, 0f, -0.5f);
        rightdown = (rightdown * tmpRadius) + tmpWldPos;
        Vector2 gridLeftUp = this.transWorldPosToGridPos(leftup);
        Vector2 gridRightDown = this.transWorldPosToGridPos(rightdown);
        mCalcGridList.Clear();
        int xs = (int)gridLeftUp.x;
        int xe = (int)gridRightDown.x;
        // z falls toward rightdown, so rows run from rightdown's row up to leftup's; the x and y
        // end indexes are both exclusive.
        int ys = (int)gridRightDown.y;
        int ye = (int)gridLeftUp.y;
        PathGrid tmpGridItem;
        for (int x = xs; x < xe; x++)
        {
            for (int y = ys; y < ye; y++)
            {
                tmpGridItem = grids[x, y];
                if (!tmpGridItem.a())//静态阻挡区的过滤
                {
                    mCalcGridList.Add(tmpGridItem);
                }
            }
        }
        // With fewer candidates than numGrid, tmpReturn is left as it was, without being cleared.
        if (mCalcGridList.Count < numGrid)
        {
            return;
        }
        tmpReturn.Clear();
        // Each pick is an independent random draw, so one cell can appear more than once.
        for (int i = 0; i < numGrid; i++)
        {
            tmpGridItem = mCalcGridList[UnityEngine.Random.Range(0, mCalcGridList.Count - 1)];
            tmpReturn.Add(tmpGridItem);
        }
        mCalcGridList.Clear();
        return;
    }

    /// <summary>
    /// 将世界坐标转化为大格子二维坐标
    /// </summary>
    /// <param name="wldpos"></param>
    /// <returns></returns>
    public Vector2 transWorldPosToGridPos(Vector3 wldpos)
    {
        // Returns (0, 0) while grids has not been built.
        if (grids != null)
        {
            PathGrid tempBegin = grids[0, 0];
            if (tempBegin != null)
            {
                // Example: wldpos.x = origin.x + 1.3 with gridSize 0.25 gives floor(5.2) = 5.
                // Positions before the origin clamp to 0, and positions past the far edge clamp to
                // mMapWd - 1.
                int gridnumX = Mathf.Min(Mathf.Max(Mathf.FloorToInt((wldpos.x - tempBegin.wldLeftUpPos.x) / gridSize), 0), mMapWd - 1);
                int gridnumY = Mathf.Min(Mathf.Max(Mathf.FloorToInt((wldpos.z - tempBegin.wldLeftUpPos.z) / gridSize), 0), mMapHt - 1);
                return new Vector2(gridnumX, gridnumY);
            }
        }
        return new Vector2(0, 0);
    }

    /// <summary>
    /// 设置一个区域为等价
    /// </summary>
    public void fillRangeGrid(PathGrid myGrid, bool isReal)
    {
        // Overwrites isBlock on the cell and its in-range neighbours without saving the old
        // values; searchNearbyNoBlockGrid relies on this for its temporary marks.
        myGrid.isBlock = isReal;
        //令其它8格也等价
        int x, y;
        for (int i = 0; i < 8; i++)
        {
            x = myGrid.x + GridDirections.arraySearchNbh[i, 0];
            y = myGrid.y + GridDirections.arraySearchNbh[i, 1];
            if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
            {
                grids[x, y].isBlock = isReal;
            }
        }
    }
    /// <summary>
    /// 区域设置为等价TEMP8BLOCK
    /// </summary>
    void tempCover8Block(PathGrid myGrid, bool isReal)
    {
        // true saves isBlock of the cell and its neighbours, then calls B() on each; false writes
        // the saved values back. Out-of-range neighbours are neither saved nor restored.
        if (isReal)
        {
            this.mOldReal = myGrid.isBlock;
            myGrid.B();
            for (int i = 0; i < 8; i++)
            {
                int x = myGrid.x + GridDirections.arraySearchNbh[i, 0];
                int y = myGrid.y + GridDirections.arraySearchNbh[i, 1];
                if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
                {
                    PathGrid tmpgrid = grids[x, y];
                    mCal8Buff[i] = tmpgrid.isBlock;
                    tmpgrid.B();
                }
            }
        }
        else
        {
            myGrid.isBlock = this.mOldReal;
            for (int i = 0; i < 8; i++)
            {
                int x = myGrid.x + GridDirections.arraySearchNbh[i, 0];
                int y = myGrid.y + GridDirections.arraySearchNbh[i, 1];
                if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
                {
                    PathGrid tmpgrid = grids[x, y];
                    tmpgrid.isBlock = mCal8Buff[i];
                }
            }
        }
    }

    /// <summary>
    /// 检查当前格子和8个附近的格子,是否有静态障碍物
    /// </summary>
    public bool isRangeGridStaticBlock(int x,int y)
    {
        // x and y are used unchecked; the test is a() on the cell and then on each in-range
        // neighbour, stopping at the first hit.
        PathGrid tmpgrid = grids[x, y];
        if (tmpgrid.a())
        {
            return true;
        }
        for (int i = 0; i < 8; i++)
        {
            int x1 = tmpgrid.x + GridDirections.arraySearchNbh[i, 0];
            int y1 = tmpgrid.y + GridDirections.arraySearchNbh[i, 1];
            if (x1 > -1 && x1 < mMapWd && y1 > -1 && y1 < mMapHt)
            {
                PathGrid tmpgrid1 = grids[x1, y1];
                if (tmpgrid1.a())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 这个格子是否坐标合法且阻挡格子,除了自己，自己不考虑阻挡
    /// </summary>
    /// <param name="tmpgrid"></param>
    /// <returns></returns>
    public bool isRangeGridOutOfSelf(PathGrid tmpgrid, SceneObject myObj, out SceneObject outEB)
    {
         //如果本实体没被创建或者被销毁了，直接无碰撞
        if (myObj.inGridX < 0 || myObj.inGridY < 0)
        {
            outEB = null; 
            return false;
        }
        // A blocked cell counts only when B(myObj) is false for it. outEB then gets the first
        // occupant other than myObj, or stays null if onObjList holds none. The neighbours are
        // tested the same way, and the first hit returns true.
        if (tmpgrid.isBlock)
        {
            if (!tmpgrid.B(myObj))//是否自己,每次都需要判断自己
            {
                outEB = null;
                for (int q = 0; q < tmpgrid.onObjListCount; q++)
                {
                    if (tmpgrid.onObjList[q] != myObj)
                    {
                        outEB = tmpgrid.onObjList[q];
                        break;
                    }
                }
                return true;
            }
        }
        for (int i = 0; i < 8; i++)
        {
            int x = tmpgrid.x + GridDirections.arraySearchNbh[i, 0];
            int y = tmpgrid.y + GridDirections.arraySearchNbh[i, 1];
            if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
            {
                PathGrid tmpgrid1 = grids[x, y];
                if (tmpgrid1.isBlock)
                {
                    if (!tmpgrid1.B(myObj))
                    {
                        outEB = null;
                        for (int q = 0; q < tmpgrid1.onObjListCount; q++)
                        {
                            if (tmpgrid1.onObjList[q] != myObj)
                            {
                                outEB = tmpgrid1.onObjList[q];
                                break;
                            }
                        }
                        return true;
                    }
                }
            }
        }
        outEB = null;
        return false;
    }

    /// <summary>
    /// Like isRangeGridOutOfSelf, but a cell counts only if isBlock is set and onObjListCount
    /// exceeds stange, and only occupants other than myObj whose mIsLiveLive equals needLive are
    /// reported. A qualifying cell without such an occupant is passed over and the scan goes on. A
    /// null tmpgrid means myObj's own cell. Example: stange 1 ignores cells with a single occupant.
    /// </summary>
    public bool isRangeGridLiveOutOfSelf(PathGrid tmpgrid, SceneObject myObj, out SceneObject outEB, bool needLive, int stange)
    {
        //如果本实体没被创建或者被销毁了，直接无碰撞
        if (myObj.inGridX < 0 || myObj.inGridY < 0)
        {
            outEB = null;
            return false;
        }
        if (tmpgrid == null) { tmpgrid = grids[myObj.inGridX, myObj.inGridY]; }
        if (tmpgrid.isBlock && tmpgrid.onObjListCount > stange)
        {
            outEB = null;
            for (int q = 0; q < tmpgrid.onObjListCount; q++)
            {
                if (tmpgrid.onObjList[q] != myObj && tmpgrid.onObjList[q].mIsLiveLive == needLive)
                {
                    outEB = tmpgrid.onObjList[q];
                    break;
                }
            }
			if(outEB != null)
            {
                return true;
            }
        }
        for (int i = 0; i < 8; i++)
        {
            int x = tmpgrid.x + GridDirections.arraySearchNbh[i, 0];
            int y = tmpgrid.y + GridDirections.arraySearchNbh[i, 1];
            if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
            {
                PathGrid tmpgrid1 = grids[x, y];
                if (tmpgrid1.isBlock && tmpgrid1.onObjListCount > stange)
                {
                    outEB = null;
                    for (int q = 0; q < tmpgrid1.onObjListCount; q++)
                    {
                        if (tmpgrid1.onObjList[q] != myObj && tmpgrid1.onObjList[q].mIsLiveLive == needLive)
                        {
                            outEB = tmpgrid1.onObjList[q];
                            break;
                        }
                    }
                    if (outEB != null)
                    {
                        return true;
                    }
                }
            }
        }
        outEB = null;
        return false;
    }

    /// <summary>
    /// 本格子及外围八格是否有拥挤或碰撞物
    /// </summary>
    /// <returns>true:有</returns>
    bool isRangeGrid(PathGrid tmpgrid)
    {
        // True when the cell or any in-range neighbour has isBlock set, no matter which object set
        // it.
        if (tmpgrid.isBlock) { return true; }
        //令其它8格也等价
        int x, y;
        for (int i = 0; i < 8; i++)
        {
            x = tmpgrid.x + GridDirections.arraySearchNbh[i, 0];
            y = tmpgrid.y + GridDirections.arraySearchNbh[i, 1];
            if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
            {
                if (grids[x, y].isBlock) { return true; }
            }
        }
        return false;
    }
    bool isRangeHaveZoneObject(PathGrid tmpgrid, SceneObject zob)
    {
        // True when B(zob) holds for the cell or a neighbour; testRoad uses this to accept a
        // blocked cell as the end of a search.
        if (tmpgrid.B(zob)) { return true; }
        //令其它8格也等价
        int x, y;
        for (int i = 0; i < 8; i++)
        {
            x = tmpgrid.x + GridDirections.arraySearchNbh[i, 0];
            y = tmpgrid.y + GridDirections.arraySearchNbh[i, 1];
            if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
            {
                if (grids[x, y].B(zob)) { return true; }
            }
        }
        return false;
    }
    /// <summary>
    /// 清除9格区域中的内容
    /// </summary>
    void clearRangeGrid(PathGrid myGrid, SceneObject zob)
    {
        // Applies a(zob) to the cell and its in-range neighbours; putRangeGrid does the same with
        // A(zob). setLiveGridBlock pairs them on the same 3x3 footprint.
        myGrid.a(zob);
        //令其它8格也等价
        int x, y;
        for (int i = 0; i < 8; i++)
        {
            x = myGrid.x + GridDirections.arraySearchNbh[i, 0];
            y = myGrid.y + GridDirections.arraySearchNbh[i, 1];
            if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
            {
                grids[x, y].a(zob);
            }
        }
    }

    /// <summary>
    /// 放置9格区域中的内容
    /// </summary>
    void putRangeGrid(PathGrid myGrid, SceneObject zob)
    {
        myGrid.A(zob);
        //令其它8格也等价
        int x, y;
        for (int i = 0; i < 8; i++)
        {
            x = myGrid.x + GridDirections.arraySearchNbh[i, 0];
            y = myGrid.y + GridDirections.arraySearchNbh[i, 1];
            if (x > -1 && x < mMapWd && y > -1 && y < mMapHt)
            {
                grids[x, y].A(zob);
            }
        }
    }

    /// <summary>
    /// 插入新节点 
    /// </summary>
    void myOpenListAdd(PathGrid node)
    {
        // Appends the node, then moves it forward using 1-based positions: entry mId is compared
        // with the entry at ceil(mId / 2) and swapped while its fv is strictly smaller; an equal
        // fv stops. startFind always takes the next node from mOpenList[0]. Example: the fourth
        // node is compared with position 2, then position 2 with position 1.
        mOpenList.Add(node);
        int mId = mOpenList.Count;
        int mParentId = Mathf.CeilToInt(mId * 0.5f);
        PathGrid mChild = null, mParent = null;
        while (mId > 1)
        {
            mParent = mOpenList[mParentId - 1];
            mChild = mOpenList[mId - 1];
            if (mChild.fv < mParent.fv)
            {
                mOpenList[mParentId - 1] = mChild;
                mOpenList[mId - 1] = mParent;
            }
            else
            {
                break;
            }
            mId = mParentId;
            mParentId = Mathf.CeilToInt(mId * 0.5f);
        }
    }

    /// <summary>
    /// 移除0节点 
    /// </summary>
    void myOpenListRemove()
    {
        //小堆删除,最小堆顶跟最左边那个对调，然后移除最左边哪个，接着向下冒泡，小于小孩子对调
        mOpenList[0] = mOpenList[mOpenList.Count - 1];
        // With a single entry, the last element overwrites itself and is then removed, leaving the
        // list empty.
        mOpenList.RemoveAt(mOpenList.Count - 1);
        int mLen = mOpenList.Count;
        if (mLen > 1)
        {
            // In 0-based terms mRightId is 2 * id + 1 and mLeftId is 2 * id + 2. The smaller child
            // swaps up while the parent's fv is larger; on a tie between children the one at
            // mLeftId is chosen, because the comparison is strict.
            int mId = 0, mLeftId = 2, mRightId = mLeftId - 1;
            PathGrid mParent = null, mLeft = null, mRight = null, mSmall=null;
            int mSwapId = 1;
            while (mRightId < mLen)
            {
                mParent = mOpenList[mId];
                mLeft = mOpenList[mRightId];
                if (mLeftId < mLen) 
                { 
                    mRight = mOpenList[mLeftId];
                    if (mLeft.fv < mRight.fv) 
                    {
                        mSmall = mLeft;
                        mSwapId = mRightId;
                    }
                    else
                    {
                        mSmall = mRight;
                        mSwapId = mLeftId;
                    }
                    if (mParent.fv > mSmall.fv)
                    {
                        mOpenList[mSwapId] = mParent;
                        mOpenList[mId] = mSmall;
                        mId = mSwapId;
                    }
                    else
                    {
                        break;
                    }
                }
                else//只有左节点
                {
                    if (mParent.fv > mLeft.fv)
                    {
                        mOpenList[mRightId] = mParent;
                        mOpenList[mId] = mLeft;
                        mId = mRightId;
                    }
                    else
                    {
                        break;
                    }
                }

                // Child positions of the node's new index, for the next round.
                mLeftId = (mId + 1) * 2;
                mRightId = mLeftId - 1;
            }
        }
    }

    /// <summary>
    /// 获得两点之间估计的H值
    /// </summary>
    /// <param name="i"></param>
    /// <param name="j"></param>
    /// <param name="k"></param>
    /// <param name="l"></param>
    /// <returns></returns>
    int get_h_value(int i, int j, int k, int l)
    {
        // Ten times the squared grid distance. Example: from (0, 0) to (3, 4) gives 250, while a
        // straight step costs 10 and a diagonal step 12.
        int m=l-j;
        int n=k-i;
        return 10*(m * m + n * n);
    }

    /// <summary>
    /// 测试道路
    /// </summary>
    /// <param name="tmpGrid"></param>
    /// <param name="parenttmpGrid"></param>
    /// <param name="cost"></param>
    /// <param name="zob"></param>
    bool testRoad(PathGrid tmpGrid, PathGrid parenttmpGrid, int cost, SceneObject zob)
    {
        // opFlag is 0 for an untouched cell, 1 once opened and 2 once closed; closed cells are
        // never looked at again.
        if (tmpGrid.opFlag == 2) { return false; }

        // A neighbour is passable only if its whole 3x3 block is clear. Reaching the end cell
        // returns true at once, with only parent set.
        bool isblocktmpGrid = isRangeGrid(tmpGrid);
        if (!isblocktmpGrid)// 是否阻挡，不会阻挡且优先级低于
        {
            //目的地tmpGrid直接返回
            if (tmpGrid.x == mEndX && tmpGrid.y == mEndY)
            {
                tmpGrid.parent = parenttmpGrid;
                return true;
            }

            int my_g_value = parenttmpGrid.gv + cost;
            if (tmpGrid.opFlag < 1)
            {
                tmpGrid.gv = my_g_value;
                tmpGrid.hv = get_h_value(tmpGrid.x, tmpGrid.y, mEndX, mEndY);
                tmpGrid.fv = tmpGrid.gv + tmpGrid.hv;
                tmpGrid.parent = parenttmpGrid;
                tmpGrid.opFlag = 1;

                myOpenListAdd(tmpGrid);
            }
            else if (my_g_value < tmpGrid.gv)
            {
                // A cheaper route to an already open node updates its parent, gv and fv in place.
                tmpGrid.parent = parenttmpGrid;
                tmpGrid.gv = my_g_value;
                tmpGrid.fv = tmpGrid.gv + tmpGrid.hv;
            }
        }
        else
        {
            // When isRangeHaveZoneObject finds zob around a blocked neighbour, the search ends
            // there with isIgnoreBlock set, so the path stops next to the object.
            if (zob != null && isRangeHaveZoneObject(tmpGrid, zob))
            {
                tmpGrid.parent = parenttmpGrid;
                isIgnoreBlock = true;
                return true;
            }
        }
        return false;
    }
	
	/// <summary>
	/// Fills pathQueue by following parent links back from the reached cell, so the cell nearest
	/// the goal comes first and the start comes last. When the goal is not reached, the path runs
	/// back from the popped cell with the smallest hv instead.
	/// </summary>
	public int startFind(int srcGridX, int srcGridY, int dstGridX, int dstGridY, List<PathGrid> pathQueue,SceneObject zob)
    {
        //搜索前先对以下数据进行清理 
        /*1.将存放搜索结果的优先队列清空
        2.open列表清空
        3.close列表清空，并且释放对应的迷宫点占用
        4.将搜索子节点数据清空
        5.清空合并表*/

        int i;
        // Resetting opFlag on the last search's open and closed cells is the only per-cell
        // cleanup; gv, hv, fv and parent are overwritten when a cell is next opened.
        for (i = 0; i < mCloseList.Count; i++)
        {
            mCloseList[i].opFlag = 0;
        }
        for (i = 0; i < mOpenList.Count; i++)
        {
            mOpenList[i].opFlag = 0;
        }
        pathQueue.Clear();
        mCloseList.Clear();

        //起点等于终点
        if (srcGridX == dstGridX && srcGridY == dstGridY)
        {
            // A start equal to the end yields a one-cell path and returns before tempCover8Block
            // is applied.
            pathQueue.Add(grids[srcGridX, srcGridY]);
            return 1;
        }
        // Applied to the start cell for the length of the search; each later exit calls
        // tempCover8Block(false) to put the saved values back.
        tempCover8Block(grids[srcGridX, srcGridY], true);
        //注意x y 值故意反了的，因为应用到二维数组里，x表示一维
        mStartX = srcGridX;
        mStartY = srcGridY;
        mEndX = dstGridX;
        mEndY = dstGridY;

        grids[srcGridX, srcGridY].gv = 0;
        grids[srcGridX, srcGridY].hv = get_h_value(srcGridX, srcGridY, mEndX, mEndY);
        grids[srcGridX, srcGridY].fv = grids[srcGridX, srcGridY].gv + grids[srcGridX, srcGridY].hv;
        grids[srcGridX, srcGridY].opFlag = 0;
        grids[srcGridX, srcGridY].parent = null;

        mOpenList.Clear();

        myOpenListAdd(grids[srcGridX, srcGridY]);

        bool findd = false;//false = 无路径
        PathGrid tmpFind = null;
        isIgnoreBlock = false;

        // Step budget from the longer axis. Example: dx 40 and dy 10 give (int)(40 * 0.8 + 1) =
        // 33, and 33 squared = 1089, which stays within the 500 to 2300 clamp; dx = dy = 5 gives
        // 25, raised to 500.
        int tmpDist = (int)(Mathf.Abs(mEndY - srcGridY) * 0.8f + 1);
        int tmpDist2 = (int)(Mathf.Abs(mEndX - srcGridX) * 0.8f + 1);
        int actionNum = tmpDist < tmpDist2 ? tmpDist2*tmpDist2 : tmpDist*tmpDist;//计算步数次数
        actionNum = Mathf.Max(500, Mathf.Min(actionNum, 2300));
        // A staticBlockObject target is dropped, so such searches can't end through the
        // isRangeHaveZoneObject rule.
        if (zob != null && zob.style == SceneObjectKind.staticBlockObject) { zob = null; }
        int lastH = 99999999;
        int dupNum = 0;
        PathGrid lastOne = grids[srcGridX, srcGridY];
        PathGrid chooseMinH = null;
        while (mOpenList.Count > 0)
        {
            PathGrid tmpfirst = mOpenList[0];
            // dupNum counts pops whose hv rose above the previous pop's hv; past actionNum the
            // search stops and falls back to chooseMinH.
            if (tmpfirst.hv > lastOne.hv)
            {
                dupNum++;
                if (dupNum > actionNum) 
                {
					findd = false;
					break;
                }
            }
            //记录最小值
            if (tmpfirst.hv < lastH)
            { 
                // chooseMinH keeps the popped cell closest to the goal by hv and serves as the
                // fallback end of the path.
                lastH = tmpfirst.hv; 
                chooseMinH = tmpfirst; 
            }
            lastOne = tmpfirst;

            // The node is marked closed before its neighbours are expanded, so testRoad never
            // reopens it.
            tmpfirst.opFlag = 2;
            myOpenListRemove();
            mCloseList.Add(tmpfirst);
            //cost值表示当相邻的两个点中有一个或多个阻挡时的取值，设为大于10(假设直走一格cost值为10)的某个值，cost值越大表示代价越大，会更偏向于绕道走。
            int x = tmpfirst.x;
            int y = tmpfirst.y;
            // Neighbours are tried as the three x-1 cells, then (x, y-1) and (x, y+1), then the
            // three x+1 cells; the first one that ends the search wins.
            int x1 = x - 1;
            int y1 = y - 1;

            //左上
            if (x1 > -1 && y1 > -1) { findd = testRoad(grids[x1, y1], tmpfirst, 12,zob); if (findd) { tmpFind = grids[x1, y1]; break; } }
            //左
            y1 = y;
            if (x1 > -1) { findd = testRoad(grids[x1, y1], tmpfirst, 10,zob); if (findd) { tmpFind = grids[x1, y1]; break; } }
            y1 = y + 1;
            if (x1 > -1 && y1 < mMapHt) { findd = testRoad(grids[x1, y1], tmpfirst, 12,zob); if (findd) { tmpFind = grids[x1, y1]; break; } }

            //上
            x1 = x;
            y1 = y - 1;
            if (y1 > -1) { findd = testRoad(grids[x1, y1], tmpfirst, 10,zob); if (findd) { tmpFind = grids[x1, y1]; break; } }
            y1 = y + 1;
            if (y1 < mMapHt) { findd = testRoad(grids[x1, y1], tmpfirst, 10,zob); if (findd) { tmpFind = grids[x1, y1]; break; } }

            //右
            x1 = x + 1;
            y1 = y - 1;
            if (x1 < mMapWd && y1 > -1) { findd = testRoad(grids[x1, y1], tmpfirst, 12,zob); if (findd) { tmpFind = grids[x1, y1]; break; } }
            y1 = y;
            if (x1 < mMapWd) { findd = testRoad(grids[x1, y1], tmpfirst, 10,zob); if (findd) { tmpFind = grids[x1, y1]; break; } }
            y1 = y + 1;
            if (x1 < mMapWd && y1 < mMapHt) { findd = testRoad(grids[x1, y1], tmpfirst, 12,zob); if (findd) { tmpFind = grids[x1, y1]; break; } }
        }
		
		int result = 0;
        while (true)
        {
            // Each exit path sets result to 1. An unfinished search normally takes the chooseMinH
            // fallback, since the first pop sets it.
            if (findd)
            {
				// With isIgnoreBlock the path starts at the parent of the blocked cell. Example:
				// for S, ..., A followed by blocked cell B near zob, the path is A, ..., S.
				for (PathGrid node = isIgnoreBlock ? tmpFind.parent : tmpFind; node != null; node = node.parent)
				{
					pathQueue.Add(node);
				}
				tempCover8Block(grids[srcGridX, srcGridY], false);
				result = 1;
				break;
            }
            else
            {
                if (chooseMinH != null)
                {
                    findd = true; tmpFind = chooseMinH;
                }
                else
                {
					tempCover8Block(grids[srcGridX, srcGridY], false);
                    result = 1;
					break;
                }
            }
        }
		return result;
    }

    /// <summary>
    /// Calls el.a(), clears inSearchList and takes the request out of the waiting queue.
    /// </summary>
    public void dipplySearchRoad(PathRequest el)
    {
        el.a();
        el.inSearchList = false;
        mlistApplySearchRoad.Remove(el);
    }
    /// <summary>
    /// 应用搜索的路线
    /// *每次都重置计算数据，否则会紊乱！！！
    /// </summary>
    public void applySearchRoad(PathRequest el, bool isImmediate)
    {
        // A request already queued is ignored. destZo is taken from b() on the target cell before
        // any search.
        if (!el.inSearchList)
        {
            PathGrid tmpdstvoid = grids[el.ex, el.ey];
            el.destZo = tmpdstvoid.b();
            // Immediate requests run startFind now, between el.a() and el.B(); the others are
            // queued for Update.
            if (isImmediate)
            {
                el.a();//将起点禁空出来
                el.rs = this.startFind(el.startZo.inGridX, el.startZo.inGridY, el.ex, el.ey, el.pathList, el.destZo);
                el.B();//再将起点怀复回来
                el.inSearchList = false;
                mlistApplySearchRoad.Remove(el);
            }
            else
            {
                el.inSearchList = true;
                mlistApplySearchRoad.Add(el);
            }
        }
    }




    /// <summary>
    /// Needs a Terrain on the same GameObject; only the first instance to wake becomes Inst.
    /// </summary>
    void Awake()
    {
        mTerrain = GetComponent<Terrain>();
        mTerrainData = mTerrain.terrainData;
        if (Inst == null) { Inst = this; }

        //计算网格数据
        this.initAStarData();
    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        if (mlistApplySearchRoad.Count > 0)
        {
            mApplySearchRoadAccTime += Time.deltaTime;
            // At most one batch runs per frame. The timer is reset to zero rather than reduced, so
            // leftover time is dropped.
            if (mApplySearchRoadAccTime > mApplySearchRoadTime)
            {
                mApplySearchRoadAccTime = 0f;
                // Example: 40 waiting requests give 1 + 40 / 15 = 1 + 2 = 3 searches this tick
                // (integer division), taken from the front of the queue.
                int fixLoopNum = UPDATE_SEARCH_NUM + Mathf.FloorToInt(mlistApplySearchRoad.Count / 15);
                for (int i = 0; i < fixLoopNum; i++)
                {
                    if (mlistApplySearchRoad.Count > 0)
                    {
                        PathRequest el = mlistApplySearchRoad[0];
                        el.a();//将起点，和终点实体禁空出来
                        el.rs = this.startFind(el.startZo.inGridX, el.startZo.inGridY, el.ex, el.ey, el.pathList, el.destZo);
                        el.B();//再将起点怀复回来
                        el.inSearchList = false;
                        mlistApplySearchRoad.RemoveAt(0);
                    }
                }
            }
        }

    }
}
