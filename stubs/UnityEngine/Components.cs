// Stand-in for the Unity engine (UnityEngine): the components, assets and Resources the game's scripts use. Art is blank: no drawing, no physics.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(string name = "Material") { this.name = name; }
        public void SetTexture(string prop, Texture t) => textures[prop] = t;
        public Texture GetTexture(string prop) => textures.TryGetValue(prop, out Texture t) ? t : null;
        public void SetColor(string prop, Color c) => colors[prop] = c;
        public Color GetColor(string prop) => colors.TryGetValue(prop, out Color c) ? c : Color.white;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class TextAsset : Object { public string text; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = { new Material() };
        /// <summary>
        /// Returns the shared material itself, while Unity's material getter gives a copy owned by
        /// this renderer.
        /// </summary>
        public Material material { get => sharedMaterials[0]; set => sharedMaterials[0] = value; }
    }
    public class MeshRenderer : Renderer { }

    public enum LightType { Spot, Directional, Point, Area }
    public class Light : Behaviour { public float intensity = 1; public LightType type = LightType.Point; }
    /// <summary>
    /// Gives any Camera found, while Unity's Camera.main returns the first enabled camera tagged
    /// MainCamera.
    /// </summary>
    public class Camera : Behaviour { public static Camera main => Object.FindObjectOfType<Camera>(); }
    public class Collider : Component { public bool enabled = true, isTrigger; }
    public class WheelCollider : Collider { }
    public class Rigidbody : Component { public bool isKinematic; public Vector3 velocity, angularVelocity; }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public class AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }
    public class Animator : Behaviour
    {
        public string state = "";
        public Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        public Dictionary<AvatarIKGoal, float> ikRotationWeights = new Dictionary<AvatarIKGoal, float>();
        public Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        public void Play(string stateName) => state = stateName;
        public void CrossFade(string stateName, float time) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
        /// <summary>
        /// Empty here, while Unity sets how strongly the IK position goal applies.
        /// </summary>
        public void SetIKPositionWeight(AvatarIKGoal goal, float weight) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) => ikPositions[goal] = position;
        public void SetIKRotationWeight(AvatarIKGoal goal, float weight) => ikRotationWeights[goal] = weight;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) => ikRotations[goal] = rotation;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }
    public static class StaticBatchingUtility { public static void Combine(GameObject root) { } }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject g) MakeAsset(g);
            assets[path] = asset;
        }
        public static void MakeAsset(GameObject g) => g.asset = true;
        public static Object Load(string path) => Load<Object>(path);
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object o)) return o as T;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in new[] { ".json", ".txt" })
                if (File.Exists(file + ext)) return new TextAsset { name = path, text = File.ReadAllText(file + ext) } as T;
            // Missing Sprite, Texture or Object paths give a blank asset named by the path here,
            // where Unity gives null.
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
            if (typeof(T) == typeof(Texture) || typeof(T) == typeof(Object)) return new Texture { name = path } as T;
            return null;
        }
    }
}
