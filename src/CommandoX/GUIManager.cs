/*
 * Empty singleton component with no fields or behavior of its own.
 */
using UnityEngine;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/Manager")]
    public class GUIManager : Singleton<GUIManager>
    {
       
    }
}
