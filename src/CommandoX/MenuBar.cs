/*
 * Shows the player's salary and total collected stars in the menu bar. The salary text updates
 * through GameData's salary-change event, while the star count is read only once in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/Menu Bar")]
    public class MenuBar : MonoBehaviour
    {
        [SerializeField]
        Text _salaryText;
        [SerializeField]
        Text _totalStarsText;
        
        void Awake()
        {
            Singleton<GameData>.Instance.event_OnSalaryChange.AddListener(OnSalaryChange);
            // Called directly once so the text is correct before the first change event fires.
            OnSalaryChange();
        }
        void Start()
        {
            SetStarsText();
        }
        void OnDestroy()
        {
            // Unity's null check skips unsubscribing when GameData has already been destroyed, for
            // example during shutdown or scene teardown.
            if(Singleton<GameData>.Instance)
                Singleton<GameData>.Instance.event_OnSalaryChange.RemoveListener(OnSalaryChange);
        }
        void OnSalaryChange()
        {
            // "#,##0" adds thousands separators; a salary of 0 shows as "0".
            _salaryText.text = Singleton<GameData>.Instance.Salary.ToString("#,##0");
        }
        void SetStarsText()
        {
            _totalStarsText.text = Singleton<GameData>.Instance.TotalStarsCollected.ToString();
        }
    }
}
