using System.Collections;

namespace NorlaNo
{
	/// <summary>
	/// Orders PR_FBScore items best first.
	/// </summary>
	public class SortByScoreHelper : IComparer
	{
		public int Compare(object a, object b)
		{
			return ((PR_FBScore)b).ScoreData.CompareTo(((PR_FBScore)a).ScoreData);
		}
	}
}
