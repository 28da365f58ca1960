/*
 * Tracks which of 27 holes, 3 courses of 9 each, have been completed and keeps that table in
 * PlayerPrefs as a string. HoleCompleted marks a hole, saves the table and then checks whether all
 * 27 are done; if so it reports the OwnLeague achievement.
 */
using UnityEngine;
using System.Text;

public class AllHolesCompletedListener
{
	/// <summary>
	/// PlayerPrefs key under which the serialized table is stored.
	/// </summary>
	private const string id = "allHolesComplete";
	private bool[,] holesCompleted;
	
	public AllHolesCompletedListener() {
		holesCompleted = new bool[3,9];
		string serialized = PlayerPrefs.GetString(id, string.Empty);
		if (serialized.Length > 0) {
			FromSerializedString(serialized);
		}
		if(Debug.isDebugBuild) {
			Debug.Log("Load AllHolesCompletedListener " + serialized );
		}
	}
	
	/// <summary>
	/// Expects three semicolon-separated groups of nine comma-separated flags; a shorter string
	/// throws an index exception. Only "1" counts as completed.
	/// </summary>
	private void FromSerializedString(string str) {
		string[] split = str.Split(new char[] {';'});
		for(int i = 0; i < 3; i++) {
			string[] subsplit = split[i].Split(',');
			for(int j = 0; j < 9; j++) {
				holesCompleted[i,j] = subsplit[j].Equals("1");
			}
		}
	}
	
	public void HoleCompleted(int level, int holeid) {
		// Callers pass 1-based numbers, so course 2, hole 9 becomes cell [1,8]. Only the course is
		// range-checked; a hole above 9 throws.
		level--;
		holeid--;
		// Only courses 1 to 3 are tracked; a later course would fall outside the table.
		if (level >= holesCompleted.GetLength(0)) {
			return;
		}
		
		if(Debug.isDebugBuild) {
			Debug.Log("HoleCompleted " + level + " holeid " + holeid );
		}
	
		// A repeat completion returns before saving, so the achievement check runs only when a new
		// cell is set.
		if(holesCompleted[level,holeid]) {
			return;
		}
		else
			holesCompleted[level,holeid] = true;
		string serialized = ToSerializedString();
		
		PlayerPrefs.SetString(id, serialized);
		CheckForAllHolesCompleted();
		if ( Debug.isDebugBuild ) {
			{
				Debug.Log("Save AllHolesCompletedListener " + serialized );
			}
		}
	}
	 
	/// <summary>
	/// Builds rows such as "1,0,0,0,0,0,0,0,0;...;..." with commas between holes and semicolons
	/// between courses, the format FromSerializedString reads.
	/// </summary>
	private string ToSerializedString() {
		StringBuilder sb = new StringBuilder();
		for(int i = 0; i < 3; i++) {
				
			for(int j = 0; j < 9; j++) {
				sb.Append(holesCompleted[i,j] ? "1" : "0");
				if(j < 8) {
					sb.Append(",");
				}
			}
			if(i < 2) {
				sb.Append(";");
			}
		}
		return sb.ToString();
	}
	
	private void CheckForAllHolesCompleted() {
		for(int i = 0; i < 3; i++) {
			for(int j = 0; j < 9; j++) {
				if(!holesCompleted[i,j]) {
					return;
				}
			}
		}
		AchievementHandheld.OwnLeague();
	}
}
