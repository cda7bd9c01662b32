// Stand-in for the GreedyGame.Runtime ad SDK (not rebuilt): showFloat prints the float unit.
using UnityEngine;

namespace GreedyGame.Runtime
{
    public class SingletoneBase<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance;

        protected virtual void Awake()
        {
            Instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
    }

    public class GreedyCampaignLoader : SingletoneBase<GreedyCampaignLoader>
    {
        public void showFloat(string unitId) { Host.Print("[greedygame] float unit shows: " + unitId); }
    }
}
