// The tutorial: CourseRoot running Course1State..Course4State on a court (camera, the ground under
// the balls' shadows, the Hoop with its goal triggers and magnet, two Basketballs), the goal and combo
// counters, one description per stage, and the skip button (an OK sent to Dialog_Common, shown while
// a stage plays).
using UnityEngine;

public static partial class Scenes
{
	static void Course()
	{
		Common();
		Make("""{"name":"Main Camera","tag":"MainCamera","position":[0,2,-8],"components":[{"type":"Camera"}]}""");
		Ground();
		GameObject hoop = (GameObject)Object.Instantiate(Resources.Load("Hoop"));
		hoop.name = "Hoop";
		for (int i = 0; i < 2; i++)
		{
			GameObject ball = (GameObject)Object.Instantiate(Resources.Load("Basketball"));
			ball.name = "Basketball" + i;
			ball.transform.position = new Vector3(i * 0.5f - 0.25f, 2f, -6.26f);
		}
		GameObject root = Make("""
			{"name":"CourseRoot","components":[
			{"type":"CourseRoot","mUINext":"OK","mBasket":"Hoop","mUIGoalin":"Goalin","mUIComb":"Comb","mIsFinish":true,
				"mCombX":5,"mCombY":10,"mCombZ":3,"mCombM":2,"mCombN":1.5,"mPropPres":["@res:PropBallMagnet"],
				"mCourseDescs":["Desc0","Desc1","Desc2"],"mBalls":["Basketball0","Basketball1"],
				"mHandle":{"xDistance":0.5,"yDistance":300,"zDistance":300,"rayRadius":0.2,"rayDistance":20,"rayHeight":4,"rayMask":{"value":256},"camera":"Main Camera"}}],
			"children":[
			{"name":"Goalin","components":[{"type":"UILabel","text":"3"}]},{"name":"Comb","components":[{"type":"UILabel","text":"0"}]},
			{"name":"Desc0","components":[{"type":"UILabel","text":"滑动篮球投进3个球"}]},
			{"name":"Desc1","components":[{"type":"UILabel","text":"连续进球打出3连击"}]},
			{"name":"Desc2","components":[{"type":"UILabel","text":"投进磁铁道具球"}]},
			{"name":"OK","active":false,"components":[{"type":"UIxEvent","eventID":"OK"},{"type":"UILabel","text":"跳过"}]}]}
			""");
		// The magnet sits inactive under the hoop, where a path lookup does not reach.
		root.GetComponent<CourseRoot>().mMagnet = hoop.transform.Find("Magnet").gameObject;
	}
}
