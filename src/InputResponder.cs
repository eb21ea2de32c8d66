using System.Collections.Generic;
using UnityEngine;
using Gameplay;

/// <summary>
/// Reads the player's input each frame (Input) and hands it to the input processors: the one set
/// last is asked first, and each input goes down the list until a processor reports it handled.
/// Move, view and fire input are passed on only while their responder is registered, and no input
/// is read before RegisterInputSource or while input is disabled.
/// </summary>
public class InputResponder
{
    public delegate Transform GetPlayerTransfrom();

    private GetPlayerTransfrom getPlayerTransform;
    private InputHandler handler = new InputHandler();
    private List<IInputProcessor> processors = new List<IInputProcessor>();
    private bool sourceRegistered;
    private bool inputEnabled = true;
    private bool movementOn;
    private bool viewOn;
    private bool fireOn;
    private bool fireHeld;

    public InputResponder(GetPlayerTransfrom getPlayerTransform)
    {
        this.getPlayerTransform = getPlayerTransform;
        handler.OnEnterTurret += Use;
        handler.OnQuit += Quit;
    }

    public void RegisterInputSource()
    {
        sourceRegistered = true;
    }

    public void AttachTo() { RegisterInputSource(); }

    /// <summary>
    /// Stops reading input: a held trigger is let go and every processor is deactivated.
    /// </summary>
    public void UnregisterInputSource()
    {
        ReleaseFire();
        sourceRegistered = false;
        foreach (IInputProcessor processor in processors.ToArray())
        {
            processor.ctrlDeact();
        }
        processors.Clear();
    }

    public void Clean() { UnregisterInputSource(); }

    public void RegisterMovementResponder()
    {
        movementOn = true;
    }

    public void SaveAgent() { RegisterMovementResponder(); }

    public void UnregisterMovementResponder()
    {
        movementOn = false;
    }

    public void RegisterViewResponder()
    {
        viewOn = true;
    }

    public void Appoint() { RegisterViewResponder(); }

    public void UnregisterViewResponder()
    {
        viewOn = false;
    }

    public void RegisterFireResponder()
    {
        fireOn = true;
    }

    public void UnregisterFireResponder()
    {
        ReleaseFire();
        fireOn = false;
    }

    public void SetInputEnabled(bool enabled)
    {
        if (!enabled)
        {
            ReleaseFire();
        }
        inputEnabled = enabled;
    }

    public void EnableCross(bool enabled) { SetInputEnabled(enabled); }

    /// <summary>
    /// After a switch into or out of a weapon's view: view input on or off, and fire input off
    /// while attacking is disabled.
    /// </summary>
    public void AdjustWeaponView(bool viewEnabled, bool attackDisabled)
    {
        if (viewEnabled)
        {
            RegisterViewResponder();
        }
        else
        {
            UnregisterViewResponder();
        }
        if (attackDisabled)
        {
            UnregisterFireResponder();
        }
        else
        {
            RegisterFireResponder();
        }
    }

    /// <summary>
    /// Puts the processor first and activates it.
    /// </summary>
    public void SetProcessor(IInputProcessor processor)
    {
        if (processors.Contains(processor))
        {
            processors.Remove(processor);
        }
        else
        {
            processor.ctrlacti();
        }
        processors.Add(processor);
    }

    public void AssignmentHandle(IInputProcessor processor) { SetProcessor(processor); }

    /// <summary>
    /// Deactivates and drops the processor, unless it refuses to be deactivated.
    /// </summary>
    public void RemoveProcessor(IInputProcessor processor)
    {
        if (!processors.Contains(processor) || !processor.ctrlPreDeac())
        {
            return;
        }
        processor.ctrlDeact();
        processors.Remove(processor);
    }

    public InputHandler GetInputHandler()
    {
        return handler;
    }

    public InputHandler GetController() { return GetInputHandler(); }

    public InputHandler Disable() { return GetInputHandler(); }

    /// <summary>
    /// Reads this frame's input and passes it on: move and view, then a press or release of the
    /// fire button.
    /// </summary>
    public void Input(float deltaTime)
    {
        if (!sourceRegistered || !inputEnabled)
        {
            return;
        }
        handler.Read(getPlayerTransform != null ? getPlayerTransform() : null);

        PlayerInputTypes.MoveInput move = movementOn ? handler.Move : new PlayerInputTypes.MoveInput();
        PlayerInputTypes.ViewDelta view = viewOn ? handler.View : new PlayerInputTypes.ViewDelta();
        foreach (IInputProcessor processor in Ordered())
        {
            if (processor.viewProcess(deltaTime, move, view))
            {
                break;
            }
        }

        if (fireOn && handler.FireDown != fireHeld)
        {
            fireHeld = handler.FireDown;
            foreach (IInputProcessor processor in Ordered())
            {
                if (fireHeld ? processor.beginFire() : processor.endFire())
                {
                    break;
                }
            }
        }
    }

    public void UpdateCrossState(float deltaTime) { Input(deltaTime); }

    /// <summary>
    /// The processors, the one set last first.
    /// </summary>
    private IInputProcessor[] Ordered()
    {
        IInputProcessor[] ordered = processors.ToArray();
        System.Array.Reverse(ordered);
        return ordered;
    }

    private void ReleaseFire()
    {
        if (!fireHeld)
        {
            return;
        }
        fireHeld = false;
        foreach (IInputProcessor processor in Ordered())
        {
            if (processor.endFire())
            {
                break;
            }
        }
    }

    private void Use(InteractionObject obj)
    {
        foreach (IInputProcessor processor in Ordered())
        {
            if (processor.CanUse(obj))
            {
                break;
            }
        }
    }

    private void Quit()
    {
        foreach (IInputProcessor processor in Ordered())
        {
            if (processor.CanExit())
            {
                break;
            }
        }
    }

    /// <summary>
    /// The input devices: the move axes, the view axes scaled by the view sensitivity, the fire
    /// button, and the use and quit requests.
    /// </summary>
    public class InputHandler
    {
        public delegate void InteractNotify(InteractionObject obj);

        /// <summary>
        /// Asks the processors to use an object (a turret to mount).
        /// </summary>
        public InteractNotify OnEnterTurret;

        /// <summary>
        /// Asks the processors to quit what the player is in.
        /// </summary>
        public System.Action OnQuit;

        public ViewSource ViewInput = new ViewSource();

        public PlayerInputTypes.MoveInput Move;
        public PlayerInputTypes.ViewDelta View;
        public bool FireDown;

        public ViewSource Mouse { get { return ViewInput; } }

        /// <summary>
        /// The quit button.
        /// </summary>
        public void QuitHandle()
        {
            if (OnQuit != null)
            {
                OnQuit();
            }
        }

        /// <summary>
        /// Reads the devices; the stick is turned by the player's facing when there is a player.
        /// </summary>
        public void Read(Transform player)
        {
            Vector3 stick = new Vector3(UnityEngine.Input.GetAxis("Horizontal"), 0f, UnityEngine.Input.GetAxis("Vertical"));
            float speed = Mathf.Clamp01(stick.magnitude);
            Vector3 direction = stick;
            if (player != null)
            {
                direction = player.right * stick.x + player.forward * stick.z;
                direction.y = 0f;
            }
            Move = new PlayerInputTypes.MoveInput(speed > 0f ? direction.normalized : Vector3.zero, speed);
            View = new PlayerInputTypes.ViewDelta(UnityEngine.Input.GetAxis("Mouse X") * ViewInput.SensitivityModifier, -UnityEngine.Input.GetAxis("Mouse Y") * ViewInput.SensitivityModifier);
            FireDown = UnityEngine.Input.GetMouseButton(0);
        }
    }

    /// <summary>
    /// The view device; SensitivityModifier scales its turn (the callers lower it when zoomed in).
    /// </summary>
    public class ViewSource
    {
        public float SensitivityModifier = 1f;
    }
}
