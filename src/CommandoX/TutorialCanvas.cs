/*
 * Scene singleton that exposes its inspector-assigned ReverseMask to other code through a
 * read-only property.
 */
using UnityEngine;

namespace CommandoX
{
  [AddComponentMenu("CommandoX/TutorialCanvas")]
  public class TutorialCanvas : DortaTix.Singleton<TutorialCanvas>
  {
    [SerializeField]
    private ReverseMask _reverseMask;

    public ReverseMask ReverseMask
    {
      get
      {
        return _reverseMask;
      }
    }
  }
}
