// Stand-in for the ad service's ShowOptions: the callback that receives how the ad ended.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
