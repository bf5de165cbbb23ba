using UnityEngine;

/*Defines the namespace for the classes in it so that it wont cause any conflict with any other namespace*/
namespace NorlaNo
{
    /// <summary>
    /// Ordered shortest period first: Daily is 0, Weekly 1, Global 2.
    /// </summary>
    public enum ScoreType
    {
        Daily, //For today's score
        Weekly, //For this week's score
        Global, //For all-time scores
    };

    /*Player preferences. Saving variables locally on player's device or PC*/
    public enum PR_Prefs
    {
        FacebookProfile, 
        GamerProfile, 
    };
}/*End-namespace NorlaNo*/
