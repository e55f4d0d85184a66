/*
 * Serializable mission data: environments, each holding levels, with indexes naming the active
 * environment and the active level inside it. ActiveEnvironementData and ActiveLevel resolve those
 * indexes, and the completion counters add up objectivesCompleted flags for one level or across
 * all levels.
 */
using UnityEngine;

namespace CommandoX
{
    [System.Serializable]
    public class MissionSelectionData
    {
        [System.Serializable]
        public class EnvironmentData
        {
            [System.Serializable]
            public class Level
            {
                public Sprite image;
                /// <summary>
                /// Uses the LevelSelectButton.ButtonStatus values, from Locked up to Gold.
                /// </summary>
                public LevelSelectButton.ButtonStatus lockStatus;

                /// <summary>
                /// Field defaults apply to levels created new, for example in the inspector.
                /// </summary>
                public string name = "Level";
                public string sceneName = string.Empty;
                public string sceneName2 = string.Empty;
                public string missionBrief = "Mission Description";
                public int missionDifficulty = 1;
                public float missionLength = 5.0f;
                public float rewardSalary = 1000;
                /// <summary>
                /// for our objectives, we will always have 3 therefore we don't need list or stuf like that
                /// </summary>
                public string[] objectives = new string[3];
                /// <summary>
                /// Will be used to for our objectives completion, <br/>
                /// index representing the objective that has been completed
                /// </summary>
                public bool[] objectivesCompleted = new bool[3];

                public int TotalObjectivesCompleted
                {
                    get
                    {
                        // Counts the true flags: [true, false, true] gives 2.
                        int total = 0;
                        for (int x = 0; x < objectivesCompleted.Length; x++)
                            if (objectivesCompleted[x])
                                total++;
                        return total;
                    }
                }
            }


            public string name = "Urban City";
            public Level[] levels;
            public Sprite image;
            public EnvironmentLock.LockStatus lockStatus = EnvironmentLock.LockStatus.Locked;
            /// <summary>
            /// Index into levels; it is read without a range check, so an out-of-range value makes
            /// ActiveLevel throw.
            /// </summary>
            public int activeLevel;

            public Sprite comingSoonImage;


            public Level ActiveLevel
            {
                // Throws IndexOutOfRangeException if activeLevel is outside levels.
                get { return levels[activeLevel]; }
            }
        }


        public EnvironmentData[] environments;
        /// <summary>
        /// Index into environments, read without a range check by ActiveEnvironementData.
        /// </summary>
        public int activeEnvironment;


        public EnvironmentData ActiveEnvironementData
        {
            get { return environments[activeEnvironment]; }
        }
        public int TotalEnvironements
        {
            get { return environments.Length; }
        }
        public int TotalObjectivesCompleted
        {
            get
            {
                // Adds each level's count over every environment: two levels with 2 and 3
                // completed flags give 5.
                int total = 0;
                for(int envId = 0; envId < TotalEnvironements; envId++)
                {
                    for (int levelId = 0; levelId < environments[envId].levels.Length;levelId++)
                        total += environments[envId].levels[levelId].TotalObjectivesCompleted;
                }

                return total;
            }
        }
    }
}
