/*
 * Reaches static methods and public fields by type name, so host code can use game-logic types
 * however they were loaded. Each method branches on GameController.mode. Developing uses
 * Type.GetType in the running domain, Android looks the name up in the Assembly loaded by
 * GameController, and IOS uses ILRuntime's loaded types. The Android and IOS branches therefore
 * depend on GameController having finished loading.
 */
using System;
using System.Reflection;
using UnityEngine;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;

namespace FENDEZA
{
	public class TCross
	{
		/// <summary>
		/// Invokes a parameterless public static method; in IOS mode it asks ILRuntime for the
		/// overload with 0 parameters and runs it in the interpreted domain.
		/// </summary>
		public static void RunStaticMethod(string className, string methodName)
		{
			if(GameController.mode == AppMode.Developing)
			{
				Type type = Type.GetType(className);
				MethodInfo methodInfo = type.GetMethod(methodName);
				methodInfo.Invoke(null, null);
			}else if(GameController.mode == AppMode.Android)
			{
				Type type = GameController.I.Assembly.GetType(className);
				MethodInfo method = type.GetMethod(methodName);
				method.Invoke(null, null);
			}else if(GameController.mode == AppMode.IOS)
			{
				IType type = GameController.I.Appdomain.LoadedTypes[className];
				GameController.I.Appdomain.Invoke(type.GetMethod(methodName, 0), null, null);
			}
		}

		/// <summary>
		/// Returns the value of a public static field, or null for any mode outside the three
		/// branches.
		/// </summary>
		public static object GetStaticField(string className, string fieldName)
		{
			if(GameController.mode == AppMode.Developing)
			{
				Type type = Type.GetType(className);
				FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public);
				return fieldInfo.GetValue(null);
			}else if(GameController.mode == AppMode.Android)
			{
				Type type = GameController.I.Assembly.GetType(className);
				FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public);
				return fieldInfo.GetValue(null);
			}else if(GameController.mode == AppMode.IOS)
			{
				// ReflectionType gives a System.Type view of the interpreted type, so ordinary
				// FieldInfo access works on it.
				IType type = GameController.I.Appdomain.LoadedTypes[className];
				Type envType = type.ReflectionType;
				FieldInfo fieldInfo = envType.GetField(fieldName, BindingFlags.Static | BindingFlags.Public);
				return fieldInfo.GetValue(null);
			}
			return null;
		}

		/// <summary>
		/// Like GetStaticField, but reads a public instance field of obj; AudioController uses it
		/// to read volumes from the config object.
		/// </summary>
		public static object GetField(string className, string fieldName, object obj)
		{
			if(GameController.mode == AppMode.Developing)
			{
				Type type = Type.GetType(className);
				FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
				return fieldInfo.GetValue(obj);
			}else if(GameController.mode == AppMode.Android)
			{
				Type type = GameController.I.Assembly.GetType(className);
				FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
				return fieldInfo.GetValue(obj);
			}else if(GameController.mode == AppMode.IOS)
			{
				IType type = GameController.I.Appdomain.LoadedTypes[className];
				Type envType = type.ReflectionType;
				FieldInfo fieldInfo = envType.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
				return fieldInfo.GetValue(obj);
			}
			return null;
		}
	}
}
