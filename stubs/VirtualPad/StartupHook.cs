// Stand-in for the Xbox 360 pad, which these machines do not have. Loaded by the .NET runtime as a
// startup hook (DOTNET_STARTUP_HOOKS), it waits until MonoGame has started SDL, then plugs in a
// virtual SDL game controller, so that MonoGame's own GamePad.GetState and SetVibration reach it.
// Its buttons, sticks and right trigger follow keys held in the game window (see README.md), it is
// unplugged while F12 is held, and each rumble it is asked for is printed.
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal static class StartupHook
{
    const string SdlLibrary = "libSDL2-2.0.so.0";
    const uint SdlInitJoystick = 0x200;
    const uint SdlInitGameController = 0x2000;
    const ushort JoystickTypeGameController = 1;
    const string PadName = "Virtual pad (stand-in)";

    // Scancodes of the keys the pad follows, per SDL button (A, B, X, Y, Back, Guide, Start, left
    // stick, right stick, left shoulder, right shoulder, D-pad up, down, left, right); 0 is none.
    static readonly int[] ButtonKeys = { 44, 41, 0, 0, 42, 0, 40, 0, 0, 0, 0, 82, 81, 0, 0 };
    // Scancodes that push each stick axis (left X, left Y, right X, right Y) to its minimum and
    // to its maximum: A/D, W/S, J/L, I/K.
    static readonly int[,] AxisKeys = { { 4, 7 }, { 26, 22 }, { 13, 15 }, { 12, 14 } };
    const int RightTriggerKey = 9; // F
    const int UnplugKey = 69; // F12

    [StructLayout(LayoutKind.Sequential)]
    struct VirtualJoystickDesc
    {
        public ushort Version, Type, Axes, Buttons, Hats, VendorId, ProductId, Padding;
        public uint ButtonMask, AxisMask;
        public IntPtr Name, UserData, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLed, SendEffect;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void UpdateCallback(IntPtr userData);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate int RumbleCallback(IntPtr userData, ushort low, ushort high);

    [DllImport(SdlLibrary)] static extern uint SDL_WasInit(uint flags);
    [DllImport(SdlLibrary)] static extern int SDL_JoystickAttachVirtualEx(ref VirtualJoystickDesc desc);
    [DllImport(SdlLibrary)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
    [DllImport(SdlLibrary)] static extern int SDL_NumJoysticks();
    [DllImport(SdlLibrary)] static extern int SDL_JoystickGetDeviceInstanceID(int deviceIndex);
    [DllImport(SdlLibrary)] static extern IntPtr SDL_JoystickFromInstanceID(int instanceId);
    [DllImport(SdlLibrary)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
    [DllImport(SdlLibrary)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
    [DllImport(SdlLibrary)] static extern IntPtr SDL_GetKeyboardState(IntPtr numKeys);
    [DllImport(SdlLibrary)] static extern IntPtr SDL_GetKeyboardFocus();

    static readonly UpdateCallback OnUpdate = FollowKeys;
    static readonly RumbleCallback OnRumble = PrintRumble;
    static readonly IntPtr Name = Marshal.StringToHGlobalAnsi(PadName);
    static int InstanceId = -1;

    public static void Initialize()
    {
        new Thread(Plug) { IsBackground = true, Name = "Virtual pad" }.Start();
    }

    /// <summary>
    /// Keeps the pad plugged in while the game's window is up (from the start, and again after the
    /// game restarted SDL), except while F12 is held.
    /// </summary>
    static void Plug()
    {
        while (!NativeLibrary.TryLoad(SdlLibrary, typeof(StartupHook).Assembly, null, out _))
        {
            Thread.Sleep(10);
        }
        while (true)
        {
            Thread.Sleep(5);
            // Only while the game's window has the keys: it is gone before the game stops SDL, and
            // a pad plugged into an SDL that is stopping would never be announced to the next game.
            if (SDL_WasInit(SdlInitJoystick | SdlInitGameController) != (SdlInitJoystick | SdlInitGameController) ||
                SDL_GetKeyboardFocus() == IntPtr.Zero)
            {
                continue;
            }
            int deviceIndex = FindPad();
            bool unplugged = Marshal.ReadByte(SDL_GetKeyboardState(IntPtr.Zero), UnplugKey) != 0;
            if (unplugged && deviceIndex >= 0)
            {
                SDL_JoystickDetachVirtual(deviceIndex);
                Console.WriteLine("Virtual pad: unplugged");
            }
            else if (!unplugged && deviceIndex < 0)
            {
                Attach();
            }
        }
    }

    static int FindPad()
    {
        for (int i = 0; i < SDL_NumJoysticks(); i++)
        {
            if (SDL_JoystickGetDeviceInstanceID(i) == InstanceId)
            {
                return i;
            }
        }
        return -1;
    }

    static void Attach()
    {
        var desc = new VirtualJoystickDesc
        {
            Version = 1,
            Type = JoystickTypeGameController,
            Axes = 6,
            Buttons = 15,
            // With all its buttons and axes in the masks, SDL maps the pad as a game controller.
            ButtonMask = 0x7fff,
            AxisMask = 0x3f,
            Name = Name,
            Update = Marshal.GetFunctionPointerForDelegate(OnUpdate),
            Rumble = Marshal.GetFunctionPointerForDelegate(OnRumble),
        };
        int deviceIndex = SDL_JoystickAttachVirtualEx(ref desc);
        if (deviceIndex < 0)
        {
            return;
        }
        InstanceId = SDL_JoystickGetDeviceInstanceID(deviceIndex);
        Console.WriteLine("Virtual pad: plugged in");
    }

    /// <summary>
    /// Called by SDL on the game's thread each time it reads the pad: the pad takes the state of
    /// the keys held at that moment.
    /// </summary>
    static void FollowKeys(IntPtr userData)
    {
        IntPtr joystick = SDL_JoystickFromInstanceID(InstanceId);
        IntPtr keys = SDL_GetKeyboardState(IntPtr.Zero);
        for (int button = 0; button < ButtonKeys.Length; button++)
        {
            SDL_JoystickSetVirtualButton(joystick, button,
                (byte)(ButtonKeys[button] != 0 ? Marshal.ReadByte(keys, ButtonKeys[button]) : 0));
        }
        for (int axis = 0; axis < 4; axis++)
        {
            int value = Marshal.ReadByte(keys, AxisKeys[axis, 1]) * 32767 - Marshal.ReadByte(keys, AxisKeys[axis, 0]) * 32768;
            SDL_JoystickSetVirtualAxis(joystick, axis, (short)value);
        }
        SDL_JoystickSetVirtualAxis(joystick, 4, short.MinValue);
        SDL_JoystickSetVirtualAxis(joystick, 5, Marshal.ReadByte(keys, RightTriggerKey) != 0 ? short.MaxValue : short.MinValue);
    }

    static int PrintRumble(IntPtr userData, ushort low, ushort high)
    {
        Console.WriteLine("Virtual pad: rumble low " + (low / 65535f).ToString("0.00") + " high " + (high / 65535f).ToString("0.00"));
        return 0;
    }
}
