/*
 * Finds a route between two AIJumpPoint nodes with A* search, using straight-line distance as both
 * the edge cost and the heuristic. Calculate keeps an open list and a closed list, and asks
 * LowestScore for the open node with the smallest f score. It relaxes each usable neighbour
 * reached through Connections and records predecessors in cameFrom. ReconstructPath then follows
 * those links back from the goal. Node validity and the loop counters and flags come from
 * ConstantTable lookups, not literals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AStarHelper
{
	/// <summary>
	/// Picks one of two ConstantTable entries and compares it with zero: one entry when the node
	/// exists and its own Invalid flag is clear, the other when the node is null or flagged.
	/// </summary>
	public static bool Invalid(AIJumpPoint inNode)
	{
		if (inNode != null && !inNode.Invalid)
		{
			return 0 != Gameplay.ConstantTable.ayn(49318);
		}
		return 0 != Gameplay.ConstantTable.ayn(49314);
	}
	/// <summary>
	/// Gives the Euclidean distance between the node positions when Invalid passes both nodes;
	/// otherwise it gives a fixed table value.
	/// </summary>
	private static float Distance(AIJumpPoint start, AIJumpPoint goal)
	{
		if (!AStarHelper.Invalid(start) && !AStarHelper.Invalid(goal))
		{
			return Vector3.Distance(start.Position, goal.Position);
		}
		return Gameplay.ConstantTable.nif(49322);
	}
	private static float HeuristicCostEstimate(AIJumpPoint start, AIJumpPoint goal)
	{
		return AStarHelper.Distance(start, goal);
	}
	/// <summary>
	/// Scans the open list in order and uses &lt;=, so on a tie the later entry wins. Every open
	/// node needs an fScore entry, or the dictionary lookup throws.
	/// </summary>
	private static AIJumpPoint LowestScore(List<AIJumpPoint> openset, Dictionary<AIJumpPoint, float> scores)
	{
		int bestIndex = Gameplay.ConstantTable.ayn(49326);
		float bestScore = Gameplay.ConstantTable.nif(49330);
		int i = Gameplay.ConstantTable.ayn(49334);
		while (i < openset.Count)
		{
			if (scores[openset[i]] <= bestScore)
			{
				bestIndex = i;
				bestScore = scores[openset[i]];
			}
			i += Gameplay.ConstantTable.ayn(49338);
		}
		return openset[bestIndex];
	}
	public static List<AIJumpPoint> Calculate(AIJumpPoint start, AIJumpPoint goal)
	{
		List<AIJumpPoint> closedSet = new List<AIJumpPoint>();
		List<AIJumpPoint> openSet = new List<AIJumpPoint>();
		openSet.Add(start);
		Dictionary<AIJumpPoint, AIJumpPoint> cameFrom = new Dictionary<AIJumpPoint, AIJumpPoint>();
		Dictionary<AIJumpPoint, float> gScore = new Dictionary<AIJumpPoint, float>();
		gScore[start] = Gameplay.ConstantTable.nif(49342);
		Dictionary<AIJumpPoint, float> hScore = new Dictionary<AIJumpPoint, float>();
		hScore[start] = AStarHelper.HeuristicCostEstimate(start, goal);
		Dictionary<AIJumpPoint, float> fScore = new Dictionary<AIJumpPoint, float>();
		fScore[start] = hScore[start];
		// When the open list empties without reaching the goal, the method falls through and
		// returns null.
		while (openSet.Count != 0)
		{
			AIJumpPoint currentNode = AStarHelper.LowestScore(openSet, fScore);
			if (currentNode.Equals(goal))
			{
				List<AIJumpPoint> path = new List<AIJumpPoint>();
				AStarHelper.ReconstructPath(cameFrom, currentNode, ref path);
				return path;
			}
			// Moving the node to the closed list keeps it from being expanded again.
			openSet.Remove(currentNode);
			closedSet.Add(currentNode);
			foreach (AIJumpPoint neighbor in currentNode.Connections)
			{
				if (!AStarHelper.Invalid(neighbor) && !closedSet.Contains(neighbor))
				{
					float tentativeScore = gScore[currentNode] + AStarHelper.Distance(currentNode, neighbor);
					// better decides whether this route to the neighbour is stored. A newly opened
					// node and a cheaper known route each take their own table entry; any other
					// case keeps the starting entry.
					bool better = Gameplay.ConstantTable.ayn(49346) != 0;
					if (!openSet.Contains(neighbor))
					{
						openSet.Add(neighbor);
						better = (Gameplay.ConstantTable.ayn(49350) != 0);
					}
					else if (tentativeScore < gScore[neighbor])
					{
						better = (Gameplay.ConstantTable.ayn(49354) != 0);
					}
					if (better)
					{
						cameFrom[neighbor] = currentNode;
						gScore[neighbor] = tentativeScore;
						hScore[neighbor] = AStarHelper.HeuristicCostEstimate(neighbor, goal);
						// For example, g = 3 plus a straight-line h = 4 gives f = 7, the value
						// LowestScore compares.
						fScore[neighbor] = gScore[neighbor] + hScore[neighbor];
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Recurses to the node that has no predecessor, the start, before adding anything, so the list
	/// runs from start to goal. The recursion depth equals the path length.
	/// </summary>
	private static void ReconstructPath(Dictionary<AIJumpPoint, AIJumpPoint> came_from, AIJumpPoint current_node, ref List<AIJumpPoint> result)
	{
		if (came_from.ContainsKey(current_node))
		{
			AStarHelper.ReconstructPath(came_from, came_from[current_node], ref result);
			result.Add(current_node);
			return;
		}
		result.Add(current_node);
	}
}
