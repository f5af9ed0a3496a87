/*
 * Keeps a robot's path as a list of indices, with undo of the last step and two touch positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class Robots {
	/// <summary>
	/// Indices are kept in the order added, so the last one is the most recent step.
	/// </summary>
	private List<int> robotPath; 
	private int touchPointPosition;
	private int lastTouchPosition;

	public Robots(){
		robotPath = new List<int>();
		// -1 marks that no touch position has been set yet; the same holds for lastTouchPosition.
		touchPointPosition = -1;
		lastTouchPosition = -1;
	}
	public void SetRobotPath(int index)
	{
		robotPath.Add (index);
	}
	/// <summary>
	/// Returns the list itself, so a caller that changes it changes this robot's path.
	/// </summary>
	public List<int> GetRobotPath()
	{
		return robotPath;
	}
	/// <summary>
	/// Undoes the most recent step only; on an empty path it does nothing.
	/// </summary>
	public void RemoveRobotPath()
	{
		if (robotPath.Count > 0) {
			robotPath.RemoveAt (robotPath.Count - 1);
		}
	}
	public void SetTouchPointPosition(int value){
		touchPointPosition = value;
	}
	public int GetTouchPointPosition(){
		return touchPointPosition;
	}
	public void SetLastTouchPosition(int value){
		lastTouchPosition = value;
	}
	public int GetLastTouchPosition(){
		return lastTouchPosition;
	}
}
