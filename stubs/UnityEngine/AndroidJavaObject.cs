// Stand-in for the Unity engine: there is no Java VM here; each call is logged and gives the
// type's default value.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			System.Console.WriteLine("[Java] " + className + "." + methodName + "(" + args.Length + " arguments): no Java VM");
			return default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			System.Console.WriteLine("[Java] " + className + "." + fieldName + ": no Java VM");
			return default(T);
		}
	}
}
