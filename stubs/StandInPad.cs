// Stand-in for an Xbox 360 pad: a plain stand-in device, not a pad driver. These machines have
// no pad, so this attaches an SDL virtual game controller, which MonoGame opens as pad one on its
// own, and sets its buttons from the keyboard:
//   a, b, x, y = A, B, X, Y   Escape = Back   Return = Start   r = right stick click
//   Left and Right arrows = D-pad left and right
// Compiled into a game only when it is built with -p:StandInPad=true.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

static class StandInPad
{
    // MonoGame's own file name, so that this binds the very SDL that MonoGame loads.
    const string SDL = "libSDL2-2.0.so.0";

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate int EventWatch(IntPtr userdata, IntPtr sdlEvent);

    [DllImport(SDL)] static extern int SDL_InitSubSystem(uint flags);
    [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
    [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
    [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
    [DllImport(SDL)] static extern void SDL_AddEventWatch(EventWatch filter, IntPtr userdata);

    static IntPtr joystick;
    static readonly EventWatch watch = OnEvent;     // held here so that it is not collected

    [ModuleInitializer]
    internal static void Attach()
    {
        SDL_InitSubSystem(0x200 | 0x2000);          // joystick and game controller
        joystick = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1 /* SDL_JOYSTICK_TYPE_GAMECONTROLLER */, 0, 15, 0));
        SDL_AddEventWatch(watch, IntPtr.Zero);
    }

    // SDL_KEYDOWN (0x300) presses the key's button, SDL_KEYUP (0x301) releases it
    static int OnEvent(IntPtr userdata, IntPtr sdlEvent)
    {
        int type = Marshal.ReadInt32(sdlEvent);
        if (type == 0x300 || type == 0x301)
        {
            int button = ButtonOf(Marshal.ReadInt32(sdlEvent, 20));     // keysym.sym
            if (button >= 0)
                SDL_JoystickSetVirtualButton(joystick, button, (byte)(type == 0x300 ? 1 : 0));
        }
        return 1;
    }

    // SDL's game controller buttons: A 0, B 1, X 2, Y 3, Back 4, Start 6, RightStick 8,
    // DPadLeft 13, DPadRight 14
    static int ButtonOf(int key)
    {
        switch (key)
        {
            case 'a': return 0;
            case 'b': return 1;
            case 'x': return 2;
            case 'y': return 3;
            case 27: return 4;              // Escape
            case 13: return 6;              // Return
            case 'r': return 8;
            case 0x40000050: return 13;     // Left
            case 0x4000004F: return 14;     // Right
            default: return -1;
        }
    }
}
