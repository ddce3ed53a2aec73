// STAND-IN for the players' Xbox controllers, which these machines do not have. Loaded into the
// game with DOTNET_STARTUP_HOOKS=<path to GamePadStandIn.dll>, it plugs virtual game controllers
// into the game's own SDL and drives them from the keyboard, so the game runs unchanged.
//   GAMEPADS=N    how many controllers are connected (1 to 4, default 2)
//   hold 1-4      the controller the keys below drive (none held: controller one)
//   W A S D       left stick          T F G H    right stick (up, left, down, right)
//   K  A button   L  B button   J  X button   I  Y button
//   P  Start      Q  Back       R/V/N/M        DPad up/down/left/right
// It leaves alone the keys the game reads itself: Space, Enter, Escape, arrows, Backspace, C, X, Z.
// A controller has no motors: each change the game makes to its rumble is written to standard
// error as one line, such as "controller 1 rumble 65535 65535".
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

public static class StartupHook
{
    private const uint SDL_INIT_JOYSTICK = 0x200, SDL_INIT_HAPTIC = 0x1000, SDL_INIT_GAMECONTROLLER = 0x2000;
    private const int kButtons = 15, kAxes = 6;

    // SDL scancodes (USB usage ids) of the keys above.
    private const int A = 4, D = 7, F = 9, G = 10, H = 11, I = 12, J = 13, K = 14, L = 15, M = 16, N = 17,
        P = 19, Q = 20, R = 21, S = 22, T = 23, V = 25, W = 26, Key1 = 30;

    // Controller button i is virtual button i: A, B, X, Y, Back, Guide, Start, LeftStick,
    // RightStick, LeftShoulder, RightShoulder, DPad up, down, left, right.
    private static readonly int[] sButtonKeys = { K, L, J, I, Q, -1, P, -1, -1, -1, -1, R, V, N, M };

    [StructLayout(LayoutKind.Sequential)]
    private unsafe struct VirtualJoystickDesc
    {
        public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
        public uint button_mask, axis_mask;
        public IntPtr name, userdata;
        public delegate* unmanaged<IntPtr, void> Update;
        public IntPtr SetPlayerIndex;
        public delegate* unmanaged<IntPtr, ushort, ushort, int> Rumble;
        public IntPtr RumbleTriggers, SetLED, SendEffect;
    }

    private static unsafe delegate* unmanaged<uint, uint> SDL_WasInit;
    private static unsafe delegate* unmanaged<VirtualJoystickDesc*, int> SDL_JoystickAttachVirtualEx;
    private static unsafe delegate* unmanaged<int, IntPtr> SDL_JoystickOpen;
    private static unsafe delegate* unmanaged<IntPtr, int, short, int> SDL_JoystickSetVirtualAxis;
    private static unsafe delegate* unmanaged<IntPtr, int, byte, int> SDL_JoystickSetVirtualButton;
    private static unsafe delegate* unmanaged<int*, byte*> SDL_GetKeyboardState;

    private static IntPtr[] sPads = new IntPtr[0];
    private static readonly uint[] sRumble = new uint[4];

    public static void Initialize()
    {
        new Thread(Attach) { IsBackground = true, Name = "GamePadStandIn" }.Start();
    }

    private static unsafe void Attach()
    {
        string sdl = null;
        while (sdl == null)
        {
            sdl = File.ReadLines("/proc/self/maps").Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length >= 6 && Path.GetFileName(f[5]).StartsWith("libSDL2-2.0.so")).Select(f => f[5]).FirstOrDefault();
            Thread.Sleep(50);
        }
        IntPtr lib = NativeLibrary.Load(sdl);
        SDL_WasInit = (delegate* unmanaged<uint, uint>)NativeLibrary.GetExport(lib, "SDL_WasInit");
        SDL_JoystickAttachVirtualEx = (delegate* unmanaged<VirtualJoystickDesc*, int>)NativeLibrary.GetExport(lib, "SDL_JoystickAttachVirtualEx");
        SDL_JoystickOpen = (delegate* unmanaged<int, IntPtr>)NativeLibrary.GetExport(lib, "SDL_JoystickOpen");
        SDL_JoystickSetVirtualAxis = (delegate* unmanaged<IntPtr, int, short, int>)NativeLibrary.GetExport(lib, "SDL_JoystickSetVirtualAxis");
        SDL_JoystickSetVirtualButton = (delegate* unmanaged<IntPtr, int, byte, int>)NativeLibrary.GetExport(lib, "SDL_JoystickSetVirtualButton");
        SDL_GetKeyboardState = (delegate* unmanaged<int*, byte*>)NativeLibrary.GetExport(lib, "SDL_GetKeyboardState");

        uint wanted = SDL_INIT_JOYSTICK | SDL_INIT_GAMECONTROLLER | SDL_INIT_HAPTIC;
        while (SDL_WasInit(wanted) != wanted)
            Thread.Sleep(50);

        int count = int.TryParse(Environment.GetEnvironmentVariable("GAMEPADS"), out int n) ? Math.Clamp(n, 1, 4) : 2;
        IntPtr[] pads = new IntPtr[count];
        for (int i = 0; i < count; i++)
        {
            VirtualJoystickDesc desc = new VirtualJoystickDesc
            {
                version = 1,
                type = 1, // game controller
                naxes = kAxes,
                nbuttons = kButtons,
                name = Marshal.StringToHGlobalAnsi("Keyboard controller " + (i + 1)),
                userdata = (IntPtr)i,
                Update = &Update,
                Rumble = &Rumble,
            };
            pads[i] = SDL_JoystickOpen(SDL_JoystickAttachVirtualEx(&desc));
        }
        sPads = pads;
    }

    /// <summary>
    /// SDL calls this for controller number userdata on the game's thread while it pumps events.
    /// </summary>
    [UnmanagedCallersOnly]
    private static unsafe void Update(IntPtr userdata)
    {
        int p = (int)userdata;
        if (p >= sPads.Length)
            return;
        int numKeys;
        byte* keys = SDL_GetKeyboardState(&numKeys);
        int chosen = 0;
        for (int d = 0; d < 4; d++)
            if (keys[Key1 + d] != 0)
                chosen = d;
        bool driven = p == chosen;
        for (int b = 0; b < kButtons; b++)
            SDL_JoystickSetVirtualButton(sPads[p], b, (byte)(driven && sButtonKeys[b] >= 0 && keys[sButtonKeys[b]] != 0 ? 1 : 0));
        // Axes: left X, left Y, right X, right Y (SDL's y points down); the triggers stay at 0.
        SDL_JoystickSetVirtualAxis(sPads[p], 0, Axis(driven, keys, A, D));
        SDL_JoystickSetVirtualAxis(sPads[p], 1, Axis(driven, keys, W, S));
        SDL_JoystickSetVirtualAxis(sPads[p], 2, Axis(driven, keys, F, H));
        SDL_JoystickSetVirtualAxis(sPads[p], 3, Axis(driven, keys, T, G));
    }

    /// <summary>
    /// SDL calls this when the game sets the motors of controller number userdata; only a change
    /// is written out.
    /// </summary>
    [UnmanagedCallersOnly]
    private static int Rumble(IntPtr userdata, ushort low, ushort high)
    {
        int p = (int)userdata;
        uint motors = (uint)low << 16 | high;
        if (sRumble[p] != motors)
            Console.Error.WriteLine("controller " + (p + 1) + " rumble " + low + " " + high);
        sRumble[p] = motors;
        return 0;
    }

    private static unsafe short Axis(bool driven, byte* keys, int negative, int positive)
    {
        if (!driven)
            return 0;
        return (short)((keys[positive] != 0 ? short.MaxValue : 0) - (keys[negative] != 0 ? short.MaxValue : 0));
    }
}
