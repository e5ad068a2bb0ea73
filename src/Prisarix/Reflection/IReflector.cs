/*
 * Declares the reflector that adds assembly reflections and reflects an assembly. It exposes
 * started and finished events alongside StartReflection and EndReflection.
 */
using System;


namespace Prisarix.Reflection
{
	public interface IReflector
	{
        event EventHandler ReflectionFinished;
        event EventHandler ReflectionStarted;

		IAssemblyReflection AddAssemblyReflection();
		void Reflect(System.Reflection.Assembly assembly);
        void EndReflection();
        void StartReflection();
	}
}
