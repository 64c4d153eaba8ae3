// Stands in for the engine's input and phone services: Input (no keys, mouse or touches), Touch, Handheld, AndroidJavaClass/AndroidJavaObject.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }

    }

    // Nothing is pressed and nothing touches: clicks reach the game through the UI toolkit's events instead.
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static int touchCount { get { return 0; } }

        public static Touch[] touches { get { return new Touch[0]; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static bool GetMouseButton(int button) { return false; }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return false; }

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
