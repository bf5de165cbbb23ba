using System.Collections;
using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// Base of the scripts that hear the SDK's Facebook events: enabled, it listens to PR_Facebook's events
	/// through the overridable hooks below.
	/// </summary>
	public class PR_Object : MonoBehaviour
	{
		protected void OnEnable()
		{
			PR_Facebook.fbProfileSucceedEvent += fbProfileSucceedEvent;
			PR_Facebook.fbSortedScoreEvent += fbSortedScoreEvent;
			OnScriptEnable();
		}
		
		protected void OnDisable()
		{
			PR_Facebook.fbProfileSucceedEvent -= fbProfileSucceedEvent;
			PR_Facebook.fbSortedScoreEvent -= fbSortedScoreEvent;
			OnScriptDisable();
		}
		
		protected virtual void OnScriptEnable()
		{
		}
		
		protected virtual void OnScriptDisable()
		{
		}
		
		/// <summary>
		/// The profile, picture, gamer, installed friends and challenge are loaded.
		/// </summary>
		protected virtual void fbProfileSucceedEvent(string message)
		{
		}
		
		/// <summary>
		/// The friends' scores of CompareFriendsScore, best first (PR_FBScore items).
		/// </summary>
		protected virtual void fbSortedScoreEvent(ArrayList scoreList)
		{
		}
	}
}
