namespace UnityEngine { public class Placeholder0 {} }
