/*
 * Finds grid routes between cells of a game map in two ways. GetFastPath steps straight along X
 * and then Y without reading the map, while GetPath runs an A* search over four-way moves of cost
 * 1 on walkable cells. GetPath keeps its frontier in a list sorted by estimated total cost and its
 * expanded cells in a closed list, and rebuilds the route by following parent links back from the
 * goal. Found routes hold the cells after the start and end on the goal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RTSEngine.Entities.Moveable;
using RTSEngine.GameLogic;
using System.Drawing;

namespace RTSEngine.IA.Pathfinding
{
    internal class Pathfinder
    {
        #region Node
        /// <summary>
        /// One search cell. CurrentCost counts the steps from the start, TotalCost adds the
        /// truncated heuristic and orders the open list, and Parent links back toward the start,
        /// null only for the entry node.
        /// </summary>
        private class Node
        {
            private int _iX;
            private int _iY;
            private Node _parent;
            private int _iTotalCost;
            private int _iCurrentCost;
            
            public int X
            {
                get { return _iX; }
                set { _iX = value; }
            }

            
            public int Y
            {
                get { return _iY; }
                set { _iY = value; }
            }

            public Node Parent
            {
                get { return _parent; }
                set { _parent = value; }
            }

            public int TotalCost
            {
                get { return _iTotalCost; }
                set { _iTotalCost = value; }
            }

            public int CurrentCost
            {
                get { return _iCurrentCost; }
                set { _iCurrentCost = value; }
            }
        }

        #endregion

        #region Vars

        private List<Node> _lstOpen = new List<Node>();
	    private List<Node> _lstClose= new List<Node>();

        /// <summary>
        /// Four orthogonal neighbour offsets as (dx, dy); their order decides which of several
        /// equally ranked neighbours is queued first.
        /// </summary>
        private int[,] directions = { { 0, 1 }, { 0, -1 }, { 1, 0 }, { -1, 0 } };
        #endregion
        #region Methodes

        #region Public
        
        /// <summary>
        /// Find not the shortest way, only a course between loc1 and loc2
        /// </summary>
        /// <param name="xStart">location start</param>
        /// <param name="yStart"></param>
        /// <param name="xEnd">location end</param>
        /// <param name="yEnd"></param>
        /// <param name="pGameMap">actual map with all entities</param>
        /// <returns>A fast path</returns>
        public List<Point> GetFastPath(int xStart, int yStart, int xEnd, int yEnd, GameMap pGameMap)
        {
            List<Point> lstPath = new List<Point>();
            // Example: (0,0) to (2,1) yields (1,0), (2,0), (2,1); equal start and end yield an
            // empty list.
            while (xStart != xEnd || yStart != yEnd)
            {
                if (xStart < xEnd)
                {
                    lstPath.Add(new Point(++xStart, yStart));
                }
                else if (xStart > xEnd)
                {
                    lstPath.Add(new Point(--xStart, yStart));
                }
                else if (yStart < yEnd)
                {
                    lstPath.Add(new Point(xStart, ++yStart));
                }
                else if (yStart > yEnd)
                {
                    lstPath.Add(new Point(xStart, --yStart));
                }
            }
            return lstPath;
        }
        #endregion
        #region Private
        private float HeuristicToEnd(int pStartX, int pStartY, int pEndX, int pEndY)
        {
            // Straight-line distance, so (0,0) to (3,4) gives 5. Callers truncate it to int, so a
            // one-cell diagonal of 1.414 counts as 1.
            return (float)Math.Sqrt((pStartX - pEndX) * (pStartX - pEndX) + (pStartY - pEndY) * (pStartY - pEndY));
        }

        private void AddNodeToOpenList(Node pNode)
        {
	        int i;
	        // Linear scan for the first node with a strictly higher TotalCost, which keeps the
	        // list ascending; a tying node goes after the existing equals, so ties leave in
	        // insertion order.
	        for(i=0;i<_lstOpen.Count;i++)
		        if(pNode.TotalCost < _lstOpen[i].TotalCost)
			        break;
            _lstOpen.Insert(i, pNode);
        }

        private bool IsInClose(int x, int y)
        {
	        foreach(var node in _lstClose)
		        if(node.X == x && node.Y == y)
			        return true;
	        return false;
        }

        private bool IsInOpen(int x, int y)
        {
	        foreach(var node in _lstOpen)
		        if(node.X == x && node.Y == y)
			        return true;
	        return false;
        }

        private List<Point> DoPath(Node pLastNode)
        {
            Node node = pLastNode;
	        List<Point> lstP = new List<Point>();
	        // Stops at the entry node, whose Parent is null, so the start cell is left out and a
	        // goal equal to the start gives an empty list.
	        while(node.Parent != null)
	        {
                lstP.Add(new Point(node.X, node.Y));
		        node = node.Parent;
	        }
	        lstP.Reverse();
	        return lstP;
        }
        #endregion

        #region Public
        public List<Point> GetPath(int xStart, int yStart, int xEnd, int yEnd, GameMap pGameMap)
        {
            var oEntryNode = new Node()
            {
                X = xStart,
                Y = yStart,
                Parent = null,
                CurrentCost = 0,
                TotalCost = (int)HeuristicToEnd(xStart, yStart, xEnd, yEnd)
            };
	        _lstOpen.Add(oEntryNode);
	        while(_lstOpen.Count > 0)
	        {
                // The list is sorted ascending, so index 0 holds the lowest estimated total cost.
                var oTopNode = _lstOpen[0];
		        _lstOpen.RemoveAt(0);
		        if(oTopNode.X == xEnd && oTopNode.Y == yEnd)
		        {
			        return DoPath(oTopNode);
		        }
		        for(int i=0;i<directions.GetLength(0);i++)
		        {
			        int xT = oTopNode.X + directions[i,0];
			        int yT = oTopNode.Y + directions[i,1];
			        if(xT < 0 || xT >= pGameMap.PhysicMap.Width || yT < 0 || yT >= pGameMap.PhysicMap.Height)
				        continue;
			        if(!pGameMap.Walkable[xT, yT])
				        continue;
			        // A cell already queued or expanded is skipped outright, so a cheaper route
			        // found later never improves its cost or parent.
			        if(IsInClose(xT, yT) || IsInOpen(xT, yT))
				        continue;

                        var oNodeSon= new Node();
				        oNodeSon.X = xT;
				        oNodeSon.Y = yT;
				        oNodeSon.Parent = oTopNode;
				        oNodeSon.CurrentCost = oTopNode.CurrentCost + 1;
				        oNodeSon.TotalCost = oNodeSon.CurrentCost + (int)HeuristicToEnd(xT, yT, xEnd, yEnd);
                        
				        AddNodeToOpenList(oNodeSon);
		        }
		        _lstClose.Add(oTopNode);
	        }
	        // The open list ran out without reaching the goal: no route exists, and this is
	        // reported as null rather than as an empty list.
	        return null;
        }
        #endregion
        #endregion
    }
}
