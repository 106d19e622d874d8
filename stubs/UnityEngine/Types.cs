// Stand-in for the Unity engine: values, input, time, saved prefs and the plain components that
// src/ uses. Materials and clips are named blank placeholders; sound is a console line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x,y;

        public Vector2(float x,float y)
        {
            this.x=x;
            this.y=y;
        }
    }

    public struct Vector3
    {
        public float x,y,z;

        public Vector3(float x,float y,float z)
        {
            this.x=x;
            this.y=y;
            this.z=z;
        }

        public static Vector3 operator+(Vector3 a,Vector3 b) {return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);}
        public static Vector3 operator-(Vector3 a,Vector3 b) {return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z);}
        public static Vector3 operator*(Vector3 a,float d) {return new Vector3(a.x*d,a.y*d,a.z*d);}

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})",x,y,z);
        }
    }

    public struct Color
    {
    }

    public static class Mathf
    {
        public static float Clamp(float value,float min,float max)
        {
            return Math.Min(Math.Max(value,min),max);
        }
    }

    public static class Random
    {
        static System.Random random=new System.Random();

        public static int Range(int min,int max)
        {
            return random.Next(min,max);
        }
    }

    public static class Time
    {
        public static float timeScale=1f;
        public static float deltaTime {get; internal set;}
    }

    public enum KeyCode
    {
        Space
    }

    public enum TouchPhase
    {
        Moved,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    /// <summary>
    /// The host sets what is pressed for the current frame; RunFrame clears it afterwards.
    /// </summary>
    public static class Input
    {
        public static List<KeyCode> keysDown=new List<KeyCode>();
        public static List<Touch> touches=new List<Touch>();
        public static Dictionary<string,float> axes=new Dictionary<string,float>();

        public static int touchCount
        {
            get {return touches.Count;}
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// An axis the host has not set reads as 0; Unity throws for an axis name that is not set
        /// up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName,out value);
            return value;
        }

        internal static void Clear()
        {
            keysDown.Clear();
            touches.Clear();
            axes.Clear();
        }
    }

    /// <summary>
    /// Kept as key=value lines in PlayerPrefs.txt in the working directory.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName="PlayerPrefs.txt";

        static Dictionary<string,int> Read()
        {
            if(!File.Exists(FileName))
                return new Dictionary<string,int>();
            return File.ReadAllLines(FileName).Select(l=>l.Split('=')).ToDictionary(p=>p[0],p=>int.Parse(p[1]));
        }

        public static int GetInt(string key,int defaultValue=0)
        {
            int value;
            return Read().TryGetValue(key,out value)?value:defaultValue;
        }

        /// <summary>
        /// Writes the file at once; by default Unity writes prefs to disk only on PlayerPrefs.Save
        /// or when the application quits.
        /// </summary>
        public static void SetInt(string key,int value)
        {
            Dictionary<string,int> prefs=Read();
            prefs[key]=value;
            File.WriteAllLines(FileName,prefs.Select(p=>p.Key+"="+p.Value));
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name=name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name=name;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject gameObject)
        {
            this.gameObject=gameObject;
        }
    }

    public class Camera : Component
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("Sound: "+clip.name);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls+=call;
        }

        public void Invoke()
        {
            if(calls!=null)
                calls();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text="";
    }

    public class Button : Component
    {
        public bool interactable=true;
        public UnityEvent onClick=new UnityEvent();

        internal override Component Clone()
        {
            Button copy=(Button)base.Clone();
            copy.onClick=new UnityEvent();
            return copy;
        }
    }
}
