// Drives a real game under a display, as Program.Main would, one frame at a time: SDL's events
// are polled as MonoGame's own run loop polls them, then RunOneFrame. Buttons are pressed through
// the stand-in pad, by pushing the SDL key events that it turns into pad buttons.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

// MonoGame allows one Game at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

sealed class Harness : IDisposable
{
    public const int A = 'a', B = 'b', X = 'x', Y = 'y', RightStick = 'r', Back = 27, Start = 13,
        Left = 0x40000050, Right = 0x4000004F;
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    [DllImport("libSDL2-2.0.so.0")] static extern uint SDL_WasInit(uint flags);
    [DllImport("libSDL2-2.0.so.0")] static extern int SDL_PushEvent(byte[] sdlEvent);

    public readonly Game Game;
    readonly object platform;
    readonly MethodInfo pollEvents;

    public Harness(Func<Game> create)
    {
        // A game's Dispose quits SDL, and the stand-in pad with it, and shuts OpenAL down
        // leaving it marked as started, so that the next game would not start it again
        if (SDL_WasInit(0x2000) == 0)
        {
            StandInPad.Attach();
            FieldInfo sound = typeof(SoundEffect).GetField("_systemState", BindingFlags.Static | BindingFlags.NonPublic);
            sound.SetValue(null, Enum.ToObject(sound.FieldType, 0));
        }
        Game = create();
        Game.IsFixedTimeStep = false;       // one Update a frame, never a catch-up run of them
        platform = Get<object>(Game, "Platform");
        pollEvents = platform.GetType().GetMethod("SdlRunLoop", Fields);
        Step();
    }

    public void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            pollEvents.Invoke(platform, null);
            Game.RunOneFrame();
        }
    }

    // a button is held for a frame, as a real one is, then let go for a frame
    public void Press(int key)
    {
        Hold(key);
        Step();
        Release(key);
        Step();
    }

    public void Hold(int key) { Send(0x300, key); }
    public void Release(int key) { Send(0x301, key); }

    static void Send(int type, int key)
    {
        byte[] sdlEvent = new byte[56];
        BitConverter.TryWriteBytes(sdlEvent.AsSpan(0), type);
        BitConverter.TryWriteBytes(sdlEvent.AsSpan(20), key);     // keysym.sym
        SDL_PushEvent(sdlEvent);
    }

    public bool Exiting { get { return Get<int>(platform, "_isExiting") > 0; } }

    // for what the games keep in private fields and show nowhere else
    public static T Get<T>(object owner, string field)
    {
        for (Type type = owner.GetType(); ; type = type.BaseType)
            if (type.GetField(field, Fields) is FieldInfo info)
                return (T)info.GetValue(owner);
    }

    public static void Set(object owner, string field, object value)
    {
        owner.GetType().GetField(field, Fields).SetValue(owner, value);
    }

    public void Dispose() { Game.Dispose(); }
}
