/*
 * Runs the four unit test cases once at start and logs the summary. The summary is shown in a
 * full-screen text area on every GUI pass; the area stays empty until Start has finished.
 */
using UnityEngine;

public class TestSuite : MonoBehaviour {

	private string testResult = string.Empty;

	public TestSuite()
	{
	}
	
	private void Start(){
		UUnitTestSuite suite = new UUnitTestSuite();
		suite.Add(new TriangleMeshToQuadsTest());
		suite.Add(new LeaderboardTest());
		suite.Add(new PlayersTest());	
		suite.Add(new JSONTest());		
		testResult = suite.RunAll().Summary();
		Debug.Log(testResult);
	}
	
	public void OnGUI(){
		GUI.TextArea(new Rect(0,0,GUIScreen.width,GUIScreen.height),testResult);
	}
}
