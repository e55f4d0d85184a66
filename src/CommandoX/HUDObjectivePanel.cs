/*
 * Shows the active level's objectives in a HUD panel that sizes itself to the longest objective
 * text, slides on screen, stays for ten seconds, then slides back to its tucked-away position.
 * Awake copies each objective string from the saved mission selection into the text fields and
 * resets every entry to the not-complete look. SetObjectiveStatus keeps the completion flags and
 * the colours and icons in step. OpenPanel and ClosePanelDirect share the panel width, which sets
 * both the hidden x offset and the panel's size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DortaTix;

namespace CommandoX
{
    [AddComponentMenu("CommandoX/GUI/HUD Objective Panel")]
    public class HUDObjectivePanel : Singleton<HUDObjectivePanel>
    {
        [SerializeField]
        RectTransform _panelTransform;
        [SerializeField]
        Image[] _objectivesImage;
        [SerializeField]
        Text[] _objectivesText;

        /// <summary>
        /// One completion flag per objective text field, indexed the same way as the text and image
        /// arrays.
        /// </summary>
        bool[] _objectivesComplete;
        /// <summary>
        /// Width used for sizing and the hidden offset; Awake replaces this default with a value
        /// based on the longest objective text.
        /// </summary>
        float _panelWidth = 360;


        protected override void Awake()
        {
            base.Awake();

            // Must be allocated before the loop, because SetObjectiveStatus writes into it.
            _objectivesComplete = new bool[_objectivesText.Length];
            int maxCharNumbers = 0; //max text length & width of our HUD panel
            //set objective text
            for (int x = 0; x < _objectivesText.Length; x++)
            {
                // The active level's objectives array needs at least as many entries as there are
                // text fields, or this index throws.
                string objectiveText = Singleton<SavegameManager>.Instance.userData.missionSelectionData.ActiveEnvironementData.ActiveLevel.objectives[x];
                _objectivesText[x].text = objectiveText;
                if (objectiveText.Length > maxCharNumbers)
                    maxCharNumbers = objectiveText.Length;
                
                SetObjectiveStatus(x, false);
            }
            // Roughly 15 units per character plus 100, kept between 340 and 440: a 20-character
            // objective gives 400, a 30-character one gives 550 and is cut to 440, and empty text
            // gives 100 and is raised to 340.
            _panelWidth = Mathf.Clamp((maxCharNumbers * 15) + 100, 340, 440);
            _panelTransform.sizeDelta = new Vector2(_panelWidth, _panelTransform.sizeDelta.y);

            // Snap to the hidden position first so the slide-in always starts from the same place.
            ClosePanelDirect();
            OpenPanel();
        }
        void OnEnable()
        {
            // Resets the panel to hidden whenever the object is re-enabled; disabling a GameObject
            // stops its coroutines, so a slide cut off earlier does not resume.
            ClosePanelDirect();
        }
        public void OpenPanel()
        {
            // Stops a slide that is already running so two coroutines never fight over the
            // position.
            StopAllCoroutines();
            StartCoroutine(OpenPanelCoroutine());
        }
        public bool GetObjectiveStatus(int objectiveId)
        {
            return _objectivesComplete[objectiveId];
        }
        public void SetObjectiveStatus(int objectiveId, bool complete)
        {
            _objectivesComplete[objectiveId] = complete;
            if (complete)
            {
                _objectivesText[objectiveId].color = Singleton<ColorManager>.Instance.CompleteObjectiveColor;
                _objectivesImage[objectiveId].sprite = Singleton<SpriteManager>.Instance.ObjectiveCompleted;
            }
            else
            {
                _objectivesText[objectiveId].color = Singleton<ColorManager>.Instance.NormalObjectiveColor;
                _objectivesImage[objectiveId].sprite = Singleton<SpriteManager>.Instance.ObjectiveNormal;
            }
        }
        private void ClosePanelDirect()
        {
            // Hidden means shifted left by the panel width minus 80, so with the default width of
            // 360 the x offset is -280.
            _panelTransform.anchoredPosition3D = new Vector3(-(_panelWidth - 80), _panelTransform.anchoredPosition3D.y, _panelTransform.anchoredPosition3D.z);
        }
        IEnumerator OpenPanelCoroutine(float speed = 8.0f)
        {
            Vector3 targetPos = new Vector3(0, _panelTransform.anchoredPosition3D.y, _panelTransform.anchoredPosition3D.z);
            // Each frame covers about deltaTime × 8 of the remaining distance (around 13% at 60
            // fps), and the loop stops once it is within 0.1 units of the target.
            while (Mathf.Abs(_panelTransform.anchoredPosition3D.x - targetPos.x) > 0.1f)
            {
                _panelTransform.anchoredPosition3D = Vector3.Lerp(_panelTransform.anchoredPosition3D, targetPos, Time.deltaTime * speed);
                yield return null;
            }

            // The panel stays fully open for ten scaled seconds before sliding back out.
            yield return new WaitForSeconds(10.0f);

            targetPos = new Vector3(-(_panelWidth - 80), _panelTransform.anchoredPosition3D.y, _panelTransform.anchoredPosition3D.z);
            while (Mathf.Abs(_panelTransform.anchoredPosition3D.x - targetPos.x) > 0.1f)
            {
                _panelTransform.anchoredPosition3D = Vector3.Lerp(_panelTransform.anchoredPosition3D, targetPos, Time.deltaTime * speed);
                yield return null;
            }
        }
    }
}
