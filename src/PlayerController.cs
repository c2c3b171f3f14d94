/*
 * Holds one player's transform, physics body and two Spine skeletons, one for each direction, and
 * switches between them. Position is read and written as localPosition, the same space
 * IngameController clamps against.
 */
using UnityEngine;
using Spine.Unity;

public class PlayerController : MonoBehaviour
{
    public RectTransform rectTrn;
    public GameObject goSpineDown;
    public GameObject goSpineUp;
    public GameObject goIndicator;
    public GameObject goCrown;
    public SkeletonAnimation spineAnimDown;
    public SkeletonAnimation spineAnimUp;
    public Rigidbody2D rigid;

    public void Move(Vector2 pos)
    {
        rectTrn.localPosition = pos;
    }

    /// <summary>
    /// Picking up the treasure turns on the darkness, plays its sounds and switches to the up
    /// skeleton with the treasure animation.
    /// </summary>
    public void SetTreasureBox()
    {
        ModuleDark.instance.Toggle(true);
        SoundManager.instance.Play(MUSIC_TYPE.Treasure);
        SoundManager.instance.Play(MUSIC_TYPE.BGM_Treasure);
        goSpineDown.SetActive(false);
        goSpineUp.SetActive(true);
        spineAnimUp.AnimationName = "with_T";
    }

    public float GetPosY()
    {
        return rectTrn.localPosition.y;
    }

    public void UpdateAnim()
    {
        // UpdateAnim follows the shared direction, while ChangeAnim takes one explicitly; the
        // intro uses ChangeAnim before the direction is set.
        bool isDown = GameManager.currentDirect == PLAY_DIRECT.Down;
        goSpineDown.SetActive(isDown);
        goSpineUp.SetActive(!isDown);
    }

    public void ChangeAnim(PLAY_DIRECT direct)
    {
        bool isDown = direct == PLAY_DIRECT.Down;
        goSpineDown.SetActive(isDown);
        goSpineUp.SetActive(!isDown);
    }

    public void ToggleIndicator(bool enable)
    {
        goIndicator.SetActive(enable);
    }

    public void ToggleCrown(bool enable)
    {
        goCrown.SetActive(enable);
    }

    public void Dead()
    {
        gameObject.SetActive(false);
    }
}
