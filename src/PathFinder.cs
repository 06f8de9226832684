/*
 * Finds ground paths with A* over BuildingManager's SFS_Map grid, starting from the unit's current
 * cell. A search targets either one cell or whichever of a list of buildings is reached first; air
 * units skip the search and get a one-node path. Each search calls Clear, seeds the open list with
 * the start cell in Begin, runs Step until it stops, and builds the result from the parent chain
 * of the last closed node. Open nodes sit in a linked list indexed by cell, and closed nodes are
 * kept in order, so a found goal is the last one added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PathFinderNode
{
    /// <summary>
    /// F = G + H. G is the cost paid from the start, H the estimate to the goal, and Parent links
    /// back toward the start for rebuilding the path.
    /// </summary>
    public float F, G, H;
    public Point Pos;
    public PathFinderNode Parent;
    public bool isWall;
    public Vector3 WorldPos;
}

public struct Point
{
    public int X;
    public int Y;

    public Point(int x, int y)
    {
        X = x;
        Y = y;
    }

    public Point(MAP_CORRD coord)
        : this(coord.x, coord.y)
    {

    }

    /// <summary>
    /// Cells compare by both coordinates; Point is also the key of the open and closed
    /// dictionaries.
    /// </summary>
    public static bool operator == (Point p1, Point p2)
    {
        return p1.X == p2.X && p1.Y == p2.Y;
    }

    public static bool operator != (Point p1, Point p2)
    {
        return !(p1 == p2);
    }
}

public class PathFinder
{
    internal class ComparePFNode : IComparer<PathFinderNode>
    {
        /// <summary>
        /// Orders nodes by ascending F, treating equal F as equal.
        /// </summary>
        public int Compare(PathFinderNode x, PathFinderNode y)
        {
            if (x.F > y.F)
            {
                return 1;
            }

            if (x.F < y.F)
            {
                return -1;
            }
            return 0;
        }
    }

    private enum EType
    {
        FindPos,
        FindBuild,
    }

    /// <summary>
    /// Step costs: a diagonal costs √2 ≈ 1.414 and a straight step 1. Entering a cell of value 0
    /// adds 99, and a wall cell adds 0.5 for units that can jump walls.
    /// </summary>
    private static readonly float SKEW_G = Mathf.Sqrt(2f);
    private static readonly float STRAIGHT_G = 1f;
    private static readonly float JUMP_G = 0.5f;
    private static readonly float UNWALKABLE_G = 99f;

    /// <summary>
    /// The first four entries are straight moves and the last four diagonal. Step relies on this
    /// order for the step cost (index 4 and up is diagonal) and for limiting some cells to the
    /// first four.
    /// </summary>
    private static readonly sbyte[,] DIRECTION = new sbyte[,] 
    {
        { 0, -1 },  //up
        { 1, 0 },   //right
        { 0, 1 },   //down
        { -1, 0 },  //left
        { 1, -1 },  //up-right
        { 1, 1 },   //down-right
        { -1, 1 },  //down-left
        { -1, -1 }  //up-left
    };

    private EType mType;
    private Point mTargetPoint;
    private Dictionary<BuildingInfo, Point> mBuildings = new Dictionary<BuildingInfo, Point>();
    private BuildingInfo mTargetBuilding;
    private bool mFound;
    private byte[,] mGrid;
    private int mGridX,mGridY;
    private float mAttackRange;
    private IBhv mBhv;


    LinkedList<PathFinderNode> mOpen = new LinkedList<PathFinderNode>();
    List<PathFinderNode> mClose = new List<PathFinderNode>();
    Dictionary<Point, PathFinderNode> mOpenInfo = new Dictionary<Point, PathFinderNode>();
    Dictionary<Point, PathFinderNode> mCloseInfo = new Dictionary<Point, PathFinderNode>();


    public PathFinder(IBhv bhv)
    {
        mGrid = BuildingManager.instance.SFS_Map;
        // These hold the last valid index, not the length, so bounds checks compare with >.
        mGridX = mGrid.GetUpperBound(0);
        mGridY = mGrid.GetUpperBound(1);
        mBhv = bhv;
    }

    private void Clear()
    {
        mOpen.Clear();
        mClose.Clear();
        mOpenInfo.Clear();
        mCloseInfo.Clear();
        mTargetBuilding = null;
        mBuildings.Clear();
        mFound = false;
        // The attack range is read again at the start of each search.
        mAttackRange = mBhv.GetAttackRange();
    }

    public List<PathFinderNode> FindPath_Pos(Vector3 target)
    {
        if (mBhv.IsAirUnit())
        {
            PathFinderNode node = new PathFinderNode();
            node.WorldPos = target;
            return new List<PathFinderNode> { node };
        }

        Clear();
        mType = EType.FindPos;
        mTargetPoint = new Point(HelperTool.WorldPosiToMap50Corrd(target));
        Begin();

        // Step returns false when the open list empties or a goal is accepted; mFound tells the
        // two apart.
        while (Step())
        { }

        if (!mFound)
        {
            Clear();
            return null;
        }

        List<PathFinderNode> list = GetResult();

        // The last node can be short of the target cell when the search stopped within attack
        // range, so the exact position is applied only on a match.
        if (list.Count > 0 && list[list.Count - 1].Pos == mTargetPoint)
        {
            PathFinderNode node = list[list.Count - 1];
            // When the path ends on the target cell, the last node gets the exact target position,
            // replacing its cell's stored world position.
            node.WorldPos = target;
        }

        Clear();
        return list;
    }

    public List<PathFinderNode> FindPath_Build(List<BuildingInfo> list, out BuildingInfo target)
    {
        // Air units pick the building nearest in a straight line and fly directly to the attack
        // point it returns for their position.
        if (mBhv.IsAirUnit())
        {
            Vector3 pos = mBhv.GetPosition();

            float minDIs = float.MaxValue;
            BuildingInfo minBuilding = null;
            foreach (BuildingInfo info in list)
            {
                float dis = Vector3.Distance(info.BuildingTF.position, pos);
                if (dis < minDIs)
                {
                    minDIs = dis;
                    minBuilding = info;
                }
            }

            PathFinderNode node = new PathFinderNode();
            node.WorldPos = minBuilding.BuildingControl.GetAttackPoint(pos);
            target = minBuilding;
            return new List<PathFinderNode> { node };
        }

        Clear();
        mType = EType.FindBuild;
        foreach (BuildingInfo building in list)
        {
            // Each building may appear only once in the list, since Dictionary.Add throws on a
            // repeated key.
            mBuildings.Add(building, new Point(HelperTool.WorldPosiToMap50Corrd(building.BuildingTF.position)));
        }

        Begin();

        while (Step())
        { }
        if (!mFound) 
        {
            target = null;
            return null; 
        }

        List<PathFinderNode> ret = GetResult();
        target = mTargetBuilding;
        // With no attack range, the last cell's position is replaced by the building's attack
        // point. That point is requested for the node before it, or for the unit itself when the
        // path has one node.
        if (mAttackRange == 0f && ret.Count > 0)
        {
            PathFinderNode node = ret[ret.Count - 1];
            Vector3 lastWorldPos = mBhv.GetPosition();
            if (ret.Count > 1)
            {
                lastWorldPos = ret[ret.Count - 2].WorldPos;
            }
            node.WorldPos = mTargetBuilding.BuildingControl.GetAttackPoint(lastWorldPos);
        }
        Clear();
        return ret;
    }

    private void Begin()
    {
        PathFinderNode node = new PathFinderNode();
        // The start node has no parent, so GetResult stops before it and the path leaves out the
        // unit's own cell. If the start is already the goal, the path is empty.
        node.Pos = mBhv.GetPoint();
        AddToOpen(node);
    }

    private List<PathFinderNode> GetResult()
    {
        List<PathFinderNode> list = new List<PathFinderNode>();

        for (PathFinderNode node = mClose[mClose.Count - 1]; node.Parent != null; node = node.Parent)
        {
            node.WorldPos = BuildingManager.instance.SM_Map[node.Pos.X, node.Pos.Y];
            list.Add(node);
        }

        list.Reverse();

        if (mAttackRange > 0f)
        {
            //随机化终点
            //这里做了一些hard code
            //测试了几种情况，离终点边缘较近的优化效果比较好
            //所以就只对终点附近的3个格子做随机化
            for (int i = Mathf.Max(list.Count - 3, 0), count = list.Count - 1; i <= count; ++i)
            {
                PathFinderNode node = list[i];
                // A nudge of at most 0.25 units is kept only if it stays in the same cell. For a
                // 5-node path this touches indices 2 to 4.
                Vector2 dif = Random.insideUnitCircle * 0.25f;
                Vector3 target = node.WorldPos + new Vector3(dif.x, 0f, dif.y);
                MAP_CORRD gp = HelperTool.WorldPosiToMap50Corrd(target);
                if (gp.x == node.Pos.X && gp.y == node.Pos.Y)
                {
                    node.WorldPos = target;
                }
            }
        }
        return list;
    }

    private bool Step()
    {
        if (mOpen.Count == 0) return false;

        PathFinderNode node = GetLowestFNode();
        // The node is closed before the goal tests, which is why the goal ends up last in mClose.
        AddToClose(node);

        switch (mType)
        {
            case EType.FindPos:
                if (node.Pos == mTargetPoint)
                {
                    mFound = true;
                    return false;
                }

                if (mAttackRange > 0f)
                {
                    // Any non-wall cell within attack range, measured in cells, counts as a goal,
                    // so ranged units stop short.
                    if (!node.isWall && Vector2.Distance(new Vector2(node.Pos.X, node.Pos.Y), new Vector2(mTargetPoint.X, mTargetPoint.Y)) < mAttackRange)
                    {
                        mFound = true;
                        return false;
                    }
                }
                break;
            case EType.FindBuild:
                // BI_Map gives the building occupying a cell, so stepping onto any cell of a
                // listed building ends the search.
                BuildingInfo building = BuildingManager.instance.BI_Map[node.Pos.X, node.Pos.Y];
                if (building != null && mBuildings.ContainsKey(building))
                {
                    mTargetBuilding = building;
                    mFound = true;
                    return false;
                }

                if (mAttackRange > 0f && !node.isWall)
                {
                    foreach (KeyValuePair<BuildingInfo, Point> buildingPoint in mBuildings)
                    {
                        if (Vector2.Distance(new Vector2(node.Pos.X, node.Pos.Y), new Vector2(buildingPoint.Value.X, buildingPoint.Value.Y)) < mAttackRange)
                        {
                            mTargetBuilding = buildingPoint.Key;
                            mFound = true;
                            return false;
                        }
                    }
                }
                break;
        }

        int direction = 8;  //上下左右+四角
        // From a cell of value 2 only the four straight neighbours are expanded, so no diagonal
        // move leaves it.
        if (mGrid[node.Pos.X, node.Pos.Y] == 2)
        {
            direction = 4; //上下左右
        }

        for (int i = 0; i < direction; ++i)
        {
            int x = node.Pos.X + DIRECTION[i, 0];
            int y = node.Pos.Y + DIRECTION[i, 1];
            if (x < 0 || y < 0 || x > mGridX || y > mGridY)
            {
                continue;
            }

            PathFinderNode neighbour = new PathFinderNode();
            neighbour.Parent = node;
            neighbour.Pos.X = x;
            neighbour.Pos.Y = y;

            // Closed cells are never reopened, even if a cheaper route to them appears later.
            if (IsInClose(neighbour))
            {
                continue;
            }

            float addG = i >= 4 ? SKEW_G : STRAIGHT_G;
            neighbour.G = node.G + addG;

            switch(mGrid[neighbour.Pos.X, neighbour.Pos.Y])
            {
                case 0:
                    neighbour.G += UNWALKABLE_G;
                    break;
                case 1:
                case 2:
                    break;
                default:
                    // Any value above 2 marks a wall. Jumping units pay 0.5; others pay the cell
                    // value itself, e.g. +5 for a 5.
                    neighbour.isWall = true;
                    neighbour.G += mBhv.CanJumpWall() ? JUMP_G : mGrid[neighbour.Pos.X, neighbour.Pos.Y];
                    break;
            }

            switch(mType)
            {
                case EType.FindPos:
                    neighbour.H = CalculateH(neighbour.Pos, mTargetPoint);
                    break;
                case EType.FindBuild:
                    // The heuristic is the distance to the nearest listed building point.
                    neighbour.H = float.MaxValue;
                    foreach (Point targetPoint in mBuildings.Values)
                    {
                        float H = CalculateH(neighbour.Pos, targetPoint);
                        if (H < neighbour.H)
                        {
                            neighbour.H = H;
                        }
                    }
                    break;
            }

            neighbour.F = neighbour.G + neighbour.H;

            //检查open已经存在的节点
            PathFinderNode nodeInOpen = FindInOpen(neighbour);
            if (nodeInOpen == null)
            {
                AddToOpen(neighbour);
            }
            else if (neighbour.G < nodeInOpen.G)
            {
                // A cheaper route replaces the open node in place, which also swaps its parent.
                ChangeInOpen(nodeInOpen, neighbour);
            }
        }

        return true;
    }

    private float CalculateH(Point node, Point target)
    {
        //计算2点间距离
        int disX = Mathf.Abs(node.X - target.X);
        int disY = Mathf.Abs(node.Y - target.Y);
        int skewNum = Mathf.Min(disX, disY);
        // Octile distance: for a 3×1 offset, one diagonal and two straight steps give 1.414 + 2 =
        // 3.414.
        int straightNum = disX + disY - skewNum * 2;

        return skewNum * SKEW_G + straightNum;
    }

    private void AddToOpen(PathFinderNode node)
    {
        mOpen.AddLast(node);
        mOpenInfo.Add(node.Pos, node);
    }

    private void ChangeInOpen(PathFinderNode nodeInOpen, PathFinderNode node)
    {
        // LinkedList.Find searches by reference from the head, so this takes time linear in the
        // size of the open list.
        mOpen.Find(nodeInOpen).Value = node;
        mOpenInfo[node.Pos] = node;
    }

    private PathFinderNode FindInOpen(PathFinderNode node)
    {
        PathFinderNode ret = null;
        if (!mOpenInfo.TryGetValue(node.Pos, out ret))
        {
            return null;
        }
        return ret;
    }

    private PathFinderNode GetLowestFNode()
    {
        float minF = float.MaxValue;
        PathFinderNode ret = null;
        // Linear scan. On equal F the node earlier in the list wins, because the test is strict.
        foreach (PathFinderNode node in mOpen)
        {
            if (node.F < minF)
            {
                minF = node.F;
                ret = node;
            }
        }
        mOpen.Remove(ret);
        mOpenInfo.Remove(ret.Pos);
        return ret;
    }

    private void AddToClose(PathFinderNode node)
    {
        mClose.Add(node);
        mCloseInfo.Add(node.Pos, node);
    }

    private bool IsInClose(PathFinderNode node)
    {
        return mCloseInfo.ContainsKey(node.Pos);
    }
}
