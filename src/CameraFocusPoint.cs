/*
 * Turns the camera toward this object over FocusTime seconds while player movement and view input
 * are off, then passes the final direction to the player controller. LookAtMe records the start
 * and target directions and starts the countdown. Update blends between them each frame until the
 * countdown ends, then restores input.
 */
using UnityEngine;

public class CameraFocusPoint : MonoBehaviour, ObNPMemberBase
{
    public int Id;
    public float FocusTime = 0.8f;
    private float FocusCounter = 0;
    private Transform MainCamera;
    private Vector3 OldForward = Vector3.zero;
    private Vector3 TargetForward = Vector3.zero;

    public void LookAtMe()
    {
        // When the camera has a parent, the parent is rotated instead of the camera, so the whole
        // camera rig turns.
        if (Camera.main.transform.parent != null)
        {
            MainCamera = Camera.main.transform.parent;
        }
        else
        {
            MainCamera = Camera.main.transform;
        }

        OldForward = MainCamera.forward;
        TargetForward = (transform.position - MainCamera.position).normalized;
        FocusCounter = FocusTime;
        GameBase.PlayerController.EnableMove = false;
        GameBase.PlayerController.EnableView = false;
    }

    private Vector3 GetSlerpForward(float share)
    {
        // The target direction's weight is sin(PI*share), so share 0.25 gives about 0.71 and share
        // 0.5 gives 1.
        float sinValue = Mathf.Sin(Mathf.PI * share);
        
        return (TargetForward * sinValue + OldForward * (1 - sinValue)).normalized;
    }

    public void Update()
    {
        if (FocusCounter > 0)
        {
            FocusCounter -= Time.deltaTime;
            if (FocusCounter <= 0)
            {
                FocusCounter = 0;
                //聚焦后更新角色镜头朝向
                GameBase.PlayerController.TheController.transform.forward = TargetForward;
                // Copies the controller's new rotation into the main character's data so the
                // stored facing matches.
                GameBase.PlayerPawnBase player = Shortcut.GetMainChar();
                if(player != null)
                    player.PlayerEntity.Behavior.MyData.Rot = GameBase.PlayerController.TheController.transform.rotation ;

                GameBase.PlayerController.EnableMove = true;
                GameBase.PlayerController.EnableView = true;
            }

            // This only runs when FocusCounter was set from a positive FocusTime. For example,
            // FocusTime 0.8 and FocusCounter 0.6 give a rate of 0.25.
            float rate = 1 - FocusCounter / FocusTime;
            Vector3 look = GetSlerpForward(rate) ;
            if(MainCamera != null )
                MainCamera.forward = look; 
        }
       
    }
}
