// Stand-in for the Unity engine: objects, scenes, frames and messages, as far as src/ and the
// example host call them. No physics, rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy=Copy(original,null);
            copy.name+="(Clone)";
            return copy;
        }

        static GameObject Copy(GameObject original,Transform parent)
        {
            GameObject copy=new GameObject(original.name);
            copy.tag=original.tag;
            copy.transform.SetParent(parent,false);
            copy.transform.localPosition=original.transform.localPosition;
            // Components are shallow copies, so their fields still point at the original's
            // objects; Unity's Instantiate redirects references inside the copied hierarchy to the
            // copies.
            foreach(Component component in original.components)
                copy.Add(component.Clone());
            foreach(Transform child in original.transform.children)
                Copy(child.gameObject,copy.transform);
            return copy;
        }

        /// <summary>
        /// Only GameObjects are accepted here, and a component throws InvalidCastException; Unity
        /// can also destroy components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.dying.Add((GameObject)obj);
        }

        public static T[] FindObjectsOfType<T>() where T:Object
        {
            return Engine.scene.SelectMany(o=>o.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T:Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag="Untagged";
        public Transform transform;
        internal List<Component> components=new List<Component>();

        public GameObject(string name)
        {
            this.name=name;
            transform=new Transform();
            transform.gameObject=this;
            Engine.scene.Add(this);
        }

        internal T Add<T>(T component) where T:Component
        {
            component.gameObject=this;
            components.Add(component);
            Engine.Awaken(component);
            return component;
        }

        public T AddComponent<T>() where T:Component
        {
            return Add((T)Activator.CreateInstance(typeof(T),true));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A method that no component has is skipped silently; Unity's SendMessage reports an error
        /// by default when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName,object value)
        {
            foreach(Component component in components.ToList())
                Engine.Send(component,methodName,value);
        }

        /// <summary>
        /// Matches any object in the scene list by exact name; Unity finds only active objects and
        /// also accepts paths with slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(o=>o.name==name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject {get; internal set;}

        public Transform transform
        {
            get {return gameObject.transform;}
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        Transform parentTransform;
        internal List<Transform> children=new List<Transform>();

        public Vector3 position
        {
            get {return parent==null?localPosition:parent.position+localPosition;}
            set {localPosition=parent==null?value:value-parent.position;}
        }

        public Transform parent
        {
            get {return parentTransform;}
            set {SetParent(value,true);}
        }

        public void SetParent(Transform parent,bool worldPositionStays)
        {
            Vector3 world=position;
            if(parentTransform!=null)
                parentTransform.children.Remove(this);
            parentTransform=parent;
            if(parent!=null)
                parent.children.Add(this);
            if(worldPositionStays)
                position=world;
        }

        public Transform Find(string name)
        {
            return children.FirstOrDefault(c=>c.gameObject.name==name);
        }

        public void Translate(Vector3 translation)
        {
            position+=translation;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine{owner=this,steps=routine});
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds=seconds;
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T:Object
        {
            Object asset;
            Engine.assets.TryGetValue(path,out asset);
            return asset as T;
        }
    }

    /// <summary>
    /// The engine's player loop: the host registers scenes and assets here and runs the frames.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        internal static List<GameObject> scene=new List<GameObject>();
        internal static List<GameObject> dying=new List<GameObject>();
        internal static List<Routine> routines=new List<Routine>();
        internal static Dictionary<string,Object> assets=new Dictionary<string,Object>();
        internal static Dictionary<int,Action> scenes=new Dictionary<int,Action>();
        internal static List<Component> building;

        public static void AddScene(int buildIndex,Action build)
        {
            scenes[buildIndex]=build;
        }

        public static void AddAsset(string path,GameObject asset)
        {
            assets[path]=asset;
            Remove(asset);
        }

        public static void RunFrame(float length)
        {
            Time.deltaTime=length*Time.timeScale;
            List<MonoBehaviour> behaviours=Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach(MonoBehaviour behaviour in behaviours.Where(b=>!b.started))
            {
                behaviour.started=true;
                Send(behaviour,"Start");
            }
            foreach(MonoBehaviour behaviour in behaviours)
                Send(behaviour,"Update");
            foreach(Routine routine in routines.ToList())
            {
                routine.wait-=Time.deltaTime;
                if(routine.wait<=0)
                    Step(routine);
            }
            dying.ForEach(Remove);
            dying.Clear();
            routines.RemoveAll(r=>!scene.Contains(r.owner.gameObject));
            Input.Clear();
        }

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if(routine.steps.MoveNext())
            {
                WaitForSeconds wait=routine.steps.Current as WaitForSeconds;
                routine.wait=wait==null?0:wait.seconds;
                routines.Add(routine);
            }
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            RemoveTree(gameObject);
        }

        static void RemoveTree(GameObject gameObject)
        {
            scene.Remove(gameObject);
            foreach(Transform child in gameObject.transform.children)
                RemoveTree(child.gameObject);
        }

        internal static void Awaken(Component component)
        {
            if(building!=null)
                building.Add(component);
            else
                Send(component,"Awake");
        }

        internal static void Send(object target,string methodName,params object[] args)
        {
            MethodInfo method=target.GetType().GetMethod(methodName,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
            if(method!=null)
                method.Invoke(target,BindingFlags.DoNotWrapExceptions,null,args,null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            // Loads at once, inside this call, and drops every object; Unity finishes LoadScene in
            // the next frame and keeps objects marked DontDestroyOnLoad.
            Engine.scene.Clear();
            Engine.routines.Clear();
            Engine.building=new List<Component>();
            Engine.scenes[sceneBuildIndex]();
            List<Component> made=Engine.building;
            Engine.building=null;
            made.ForEach(Engine.Awaken);
        }
    }
}
