/*
 * Grid icon for one achievement that shows a normal or a locked sprite and toggles a description
 * popup when tapped. Setting type loads both sprites by name and locked chooses which is active.
 */
using Hive;
using TouchScript.Gestures;
using UnityEngine;

public class AchievementIcon : MonoBehaviour
{
    public tk2dSprite icon;
    public tk2dSprite lockedIcon;

    public TapGesture tap;

    public AchievementDescription description;

    public int _column;
    public AchievementType _type;
    private bool _locked;

    public int column
    {
        get { return _column; }
        set
        {
            _column = value;

            // x is reset to 0 first, so repeated sets don't add up. Columns 0 and 3 shift the
            // popup inward by a quarter of its background width: with width 400, column 0 gives
            // 100 and column 3 gives -100.
            Vector3 pos = description.transform.localPosition;
            pos.x = 0;

            if (column == 0)
            {
                pos.x += description.scale.x / 4;
            }
            else if (column == 3)
            {
                pos.x -= description.scale.x / 4;
            }

            description.transform.localPosition = pos;
        }
    }

    public AchievementType type
    {
        get { return _type; }
        set
        {
            _type = value;

            icon.SetSprite(string.Format("{0}", _type));
            lockedIcon.SetSprite(string.Format("{0}Locked", _type));
        }
    }

    public bool locked
    {
        get { return _locked; }
        set
        {
            _locked = value;
            icon.gameObject.SetActive(!_locked);
            lockedIcon.gameObject.SetActive(_locked);
        }
    }

    private void Start()
    {
        tap.Tapped += delegate
        {
            ShowDescription();
        };
    }

    private void ShowDescription()
    {
        // Other descriptions are hidden only when opening, so a tap on an open popup just closes
        // it.
        if (!description.visible)
        {
            TreasuresDialog.HideAllDescriprions();
        }
        description.visible = !description.visible;
    }
}
