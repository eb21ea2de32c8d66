/*
 * Extension methods that read, write, add to, multiply or copy a public field picked by name at
 * run time, plus helpers that invoke a method by name. Each field helper looks the field up with
 * Type.GetField on the runtime type. It converts the stored value with Convert.ToSingle or
 * Convert.ToInt32, then writes back through Convert.ChangeType to the field's declared type. A
 * null instance makes a helper return quietly or return 0. A missing field or an
 * InvalidCastException is logged through Debug.LogError, and the helper then returns the same way.
 * Other conversion exceptions propagate.
 */
using System;
using UnityEngine;

public static class FieldsOpUtil
{
    public static void AddToFieldFloat(this System.Object instance, string fieldname, float value)
    {
        if (instance == null)
        {
            return;
        }
        Type fieldType = instance.GetType();
        System.Reflection.FieldInfo field = fieldType.GetField(fieldname);
        if (field == null)
        {
            Debug.LogError("没有找到属性:" + fieldname + "在类型:" + fieldType.ToString() + "上");
            return;
        }
        System.Object objValue = field.GetValue(instance);
        float srcValue = 0f;
        try
        {
            srcValue = System.Convert.ToSingle(objValue);
        }
        catch (System.InvalidCastException)
        {
            Debug.LogError("AddToField 类型无法转换成float");
            return;
        }
        // ChangeType is outside the try, so its exceptions reach the caller. Writing back to an
        // int field rounds: a field of 3 plus 1.6f becomes 5.
        field.SetValue(instance, System.Convert.ChangeType(srcValue + value, field.FieldType));
    }

    public static void AddToFieldInt(this System.Object instance, string fieldname, int value)
    {
        if (instance == null)
        {
            return;
        }
        Type fieldType = instance.GetType();
        System.Reflection.FieldInfo field = fieldType.GetField(fieldname);
        if (field == null)
        {
            Debug.LogError("没有找到属性:" + fieldname + "在类型:" + fieldType.ToString() + "上");
            return;
        }
        System.Object objValue = field.GetValue(instance);
        int srcValue = 0;

        try
        {
            // Convert.ToInt32 rounds a float field, so a field holding 2.7 plus 0 is stored back
            // as 3.0 and loses its fraction.
            srcValue = System.Convert.ToInt32(objValue);
        }
        catch (System.InvalidCastException)
        {
            Debug.LogError("AddToField 类型无法转换成int");
            return;
        }
        field.SetValue(instance, System.Convert.ChangeType(srcValue + value, field.FieldType));
    }

    public static void MulToField(this System.Object instance, string fieldname, float value)
    {
        if (instance == null)
        {
            return;
        }
        Type fieldType = instance.GetType();
        System.Reflection.FieldInfo field = fieldType.GetField(fieldname);
        if (field == null)
        {
            Debug.LogError("没有找到属性:" + fieldname + "在类型:" + fieldType.ToString() + "上");
            return;
        }
        System.Object objValue = field.GetValue(instance);
        float srcValue = 0f;
        try
        {
            srcValue = System.Convert.ToSingle(objValue);
        }
        catch (System.InvalidCastException)
        {
            Debug.LogError("MulToField 类型无法转换成float");
            return;
        }
        // Same read, convert and write-back pattern as AddToFieldFloat, with multiplication
        // instead of addition.
        field.SetValue(instance, System.Convert.ChangeType(srcValue * value, field.FieldType));
    }

    public static void CopyField(this System.Object des, System.Object src, string fieldname)
    {
        if (des == null || src == null)
        {
            return;
        }
        Type desType = des.GetType();
        Type srcType = src.GetType();
        // The two objects must have the exact same runtime type, because the FieldInfo found on
        // des is also used to read src. A null on either side returns before this check without
        // logging.
        if (desType != srcType)
        {
            Debug.LogError("有一方为空 或者类型不一样无法Copy");
            return;
        }
        System.Reflection.FieldInfo desField = desType.GetField(fieldname);
        if (desField == null)
        {
            Debug.LogError("没有找到属性:" + fieldname + "在类型:" + desType.ToString() + "上");
            return;
        }
        desField.SetValue(des, desField.GetValue(src));
    }

    public static float GetFieldFloat(this System.Object instance, string fieldname)
    {
        if (instance == null)
        {
            // A return of 0 can mean a null instance, a missing field, a failed cast or a genuine
            // zero.
            return 0f;
        }
        Type fieldType = instance.GetType();
        System.Reflection.FieldInfo field = fieldType.GetField(fieldname);
        if (field == null)
        {
            Debug.LogError("没有找到属性:" + fieldname + "在类型:" + fieldType.ToString() + "上");
            return 0f;
        }
        System.Object objValue = field.GetValue(instance);
        float srcValue = 0f;
        try
        {
            srcValue = System.Convert.ToSingle(objValue);
        }
        catch (System.InvalidCastException)
        {
            Debug.LogError("无法转换成float 所以直接返回0");
            return 0f;
        }
        return srcValue;
    }

    public static int GetFieldInt(this System.Object instance, string fieldname)
    {
        if (instance == null)
        {
            return 0;
        }
        Type fieldType = instance.GetType();
        System.Reflection.FieldInfo field = fieldType.GetField(fieldname);
        if (field == null)
        {
            Debug.LogError("没有找到属性:" + fieldname + "在类型:" + fieldType.ToString() + "上");
            return 0;
        }
        System.Object objValue = field.GetValue(instance);
        int srcValue = 0;
        try
        {
            srcValue = System.Convert.ToInt32(objValue);
        }
        catch (System.InvalidCastException)
        {
            Debug.LogError("无法转换成Int 所以直接返回0");
            return 0;
        }
        return srcValue;
    }

    public static void SetFieldFloat(this System.Object instance, string fieldname, float value)
    {
        if (instance == null)
        {
            return;
        }
        Type fieldType = instance.GetType();
        System.Reflection.FieldInfo field = fieldType.GetField(fieldname);
        if (field == null)
        {
            Debug.LogError("没有找到属性:" + fieldname + "在类型:" + fieldType.ToString() + "上");
            return;
        }
        try
        {
            // Converts value to the field's declared type, so an int field receives the rounded
            // float. Only InvalidCastException is caught.
            field.SetValue(instance, System.Convert.ChangeType(value, field.FieldType));
        }
        catch (System.InvalidCastException)
        {
            Debug.LogError("无法转换成float");
            return;
        }
    }

    public static void CallFun(this System.Object instance, string methodName, params object[] param)
    {
        if (instance == null)
        {
            return;
        }
        Type insType = instance.GetType();
        // GetMethod(string) finds public methods only and throws AmbiguousMatchException when the
        // name is overloaded. A missing method returns without logging, and the invoked method's
        // return value is discarded.
        System.Reflection.MethodInfo medInfo = insType.GetMethod(methodName);
        if (medInfo == null)
        {
            return;
        }
        medInfo.Invoke(instance, param);
    }

    public static bool CallStaticFun(System.Type type, string methodName, params object[] param)
    {
        // This one is not an extension method. It returns false only when no public static method
        // has the name, and true once Invoke returns.
        System.Reflection.MethodInfo medInfo = type.GetMethod(methodName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
        if (medInfo == null)
        {
            return false;
        }
        medInfo.Invoke(null, param);
        return true;
    }
}
