using UnityEngine;

/// <summary>
/// Moves a character's CharacterController: the owner sets inputMoveDirection (the horizontal
/// velocity) and inputJump, then calls UpdateFunction each frame; gravity, jumping and landing are
/// handled here. The defaults are those of Unity's standard CharacterMotor.
/// </summary>
public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection = Vector3.zero;
    public bool inputJump;

    public float gravity = 20f;
    public float maxFallSpeed = 20f;
    public float jumpHeight = 1f;

    public bool grounded = true;
    public bool jumping;

    private CharacterController mController;
    private float mVerticalSpeed;

    public void UpdateFunction(float deltaTime)
    {
        if (mController == null)
        {
            mController = GetComponent<CharacterController>();
            if (mController == null)
            {
                return;
            }
        }

        if (grounded && inputJump)
        {
            mVerticalSpeed = Mathf.Sqrt(2f * jumpHeight * gravity);
            jumping = true;
            grounded = false;
        }
        mVerticalSpeed = Mathf.Max(mVerticalSpeed - gravity * deltaTime, -maxFallSpeed);

        Vector3 move = new Vector3(inputMoveDirection.x, mVerticalSpeed, inputMoveDirection.z) * deltaTime;
        CollisionFlags flags = mController.Move(move);
        grounded = (flags & CollisionFlags.Below) != 0;
        if (grounded && mVerticalSpeed < 0f)
        {
            mVerticalSpeed = 0f;
            jumping = false;
        }
        if ((flags & CollisionFlags.Above) != 0 && mVerticalSpeed > 0f)
        {
            mVerticalSpeed = 0f;
        }
    }
}
