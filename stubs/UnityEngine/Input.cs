// Stands in for the engine's input and phone services: Input (the host player's pointer, no keys), Touch, Handheld, AndroidJavaClass/AndroidJavaObject.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }

    }

    // One pointer, pressed, moved and released by the host's player between frames: the mouse's button 0 and, as on a
    // phone, touch 0. A press, move or release falls in the next frame; no key is pressed.
    public static class Input
    {
        static Vector3 pointer;
        static bool held;
        static int pressFrame = -1, moveFrame = -1, releaseFrame = -1;

        public static Vector3 mousePosition { get { return pointer; } }

        public static int touchCount { get { return held || releaseFrame == Time.frameCount ? 1 : 0; } }

        public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
                throw new ArgumentException("Index out of bounds.");
            TouchPhase phase = pressFrame == Time.frameCount ? TouchPhase.Began : releaseFrame == Time.frameCount ? TouchPhase.Ended
                : moveFrame == Time.frameCount ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = pointer, phase = phase };
        }

        public static bool GetMouseButton(int button) { return button == 0 && held; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && pressFrame == Time.frameCount; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && releaseFrame == Time.frameCount; }

        // For the host: the player presses the pointer at this screen point (in pixels, from the bottom left).
        public static void PressPointer(Vector2 position)
        {
            pointer = position;
            held = true;
            pressFrame = Time.frameCount + 1;
        }

        // For the host: the player moves the pointer, held or not.
        public static void MovePointer(Vector2 position)
        {
            pointer = position;
            moveFrame = Time.frameCount + 1;
        }

        // For the host: the player lets the pointer go where it is.
        public static void ReleasePointer()
        {
            held = false;
            releaseFrame = Time.frameCount + 1;
        }

        public static bool GetKeyDown(KeyCode key) { return false; }

        public static bool GetButtonDown(string buttonName) { return false; }

    }

    // No phone: no movie plays and nothing vibrates.
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return false; }

    }

    // The bridge to the phone's Java side: off a phone there is none, so making one throws.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new Exception("AndroidJavaObject is only available on Android (" + className + ").");
        }

        public void Call(string methodName, params object[] args) { throw new Exception("No Java side."); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw new Exception("No Java side."); }

        public void CallStatic(string methodName, params object[] args) { throw new Exception("No Java side."); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { throw new Exception("No Java side."); }

        public FieldType GetStatic<FieldType>(string fieldName) { throw new Exception("No Java side."); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
