/*
 * Turns one reflected field or property of a component into a typed remote config binding. Each
 * overload checks the member type against six supported types. It builds a binding whose default
 * is the member's current value and whose getter asks RemoteConfig for the key. Its setter writes
 * back into the member on the same component. float and int members get double and long bindings,
 * and their setters narrow the value back before writing. Any other member type throws
 * ArgumentException naming the type, game object, component and member.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace TalreLia.RemoteConfig {

    public class RemoteConfigBindingFactory {

        public static RemoteConfigBinding Create(string key, Component component, FieldInfo fieldInfo) {

            // Type checks are exact comparisons, so a nullable bool member, for example, does not
            // match and falls through to the exception.
            if(fieldInfo.FieldType == typeof(bool)){
                
                return new RemoteConfigBinding<bool>(
                    key,
                    (bool)fieldInfo.GetValue(component),
                    (_key) => RemoteConfig.GetBool(_key),
                    (value)=>{fieldInfo.SetValue(component, value);});

            } else if(fieldInfo.FieldType == typeof(float)){
                
                // A float field holding 0.5f gives a double binding whose default 0.5 goes into
                // the defaults dictionary. A remote value read as double is cast to float before
                // SetValue, since reflection will not store a boxed double into a float field.
                return new RemoteConfigBinding<double>(
                    key,
                    (float)fieldInfo.GetValue(component),
                    (_key) => RemoteConfig.GetDouble(_key),
                    (value)=>{fieldInfo.SetValue(component, (float)value);});
                
            } else if(fieldInfo.FieldType == typeof(double)){

                return new RemoteConfigBinding<double>(
                    key,
                    (double)fieldInfo.GetValue(component),
                    (_key) => RemoteConfig.GetDouble(_key),
                    (value)=>{fieldInfo.SetValue(component, value);});

            } else if(fieldInfo.FieldType == typeof(int)){

                // An int member is read through GetLong, and the setter casts back to int, so a
                // remote 42 is stored as int 42.
                return new RemoteConfigBinding<long>(
                    key,
                    (int)fieldInfo.GetValue(component),
                    (_key) => RemoteConfig.GetLong(_key),
                    (value)=>{fieldInfo.SetValue(component, (int)value);});

            } else if(fieldInfo.FieldType == typeof(long)){

                return new RemoteConfigBinding<long>(
                    key,
                    (long)fieldInfo.GetValue(component),
                    (_key) => RemoteConfig.GetLong(_key),
                    (value)=>{fieldInfo.SetValue(component, value);});

            } else if(fieldInfo.FieldType == typeof(string)){

                return new RemoteConfigBinding<string>(
                    key,
                    (string)fieldInfo.GetValue(component),
                    (_key) => RemoteConfig.GetString(_key),
                    (value)=>{fieldInfo.SetValue(component, value);});

            } else {

                // Reached for any type outside the six above, for example an enum or Vector3
                // member.
                throw new ArgumentException(
                    "Unknown type. type[" + fieldInfo.FieldType.ToString() + "], "
                    + "objectName[" + component.gameObject.name + "], " 
                    + "componentName [" + component.GetType().ToString() + "]," 
                    + "property[" + fieldInfo.Name +"]");
                
            }
        }
        
        /// <summary>
        /// Mirrors the field overload branch for branch, using the GetValue and SetValue overloads
        /// with a null index. The property's getter is called at once to fill the default, and its
        /// setter only when the binding updates.
        /// </summary>
        public static RemoteConfigBinding Create(string key, Component component, PropertyInfo propertyInfo) {

            if(propertyInfo.PropertyType == typeof(bool)){
                
                return new RemoteConfigBinding<bool>(
                    key,
                    (bool)propertyInfo.GetValue(component, null),
                    (_key) => RemoteConfig.GetBool(_key),
                    (value)=>{propertyInfo.SetValue(component, value, null);});

            } else if(propertyInfo.PropertyType == typeof(float)){
                
                // Same narrowing as the float field branch: the double from GetDouble is cast to
                // float before the property is set.
                return new RemoteConfigBinding<double>(
                    key,
                    (float)propertyInfo.GetValue(component, null),
                    (_key) => RemoteConfig.GetDouble(_key),
                    (value)=>{propertyInfo.SetValue(component, (float)value, null);});
                
            } else if(propertyInfo.PropertyType == typeof(double)){

                return new RemoteConfigBinding<double>(
                    key,
                    (double)propertyInfo.GetValue(component, null),
                    (_key) => RemoteConfig.GetDouble(_key),
                    (value)=>{propertyInfo.SetValue(component, value, null);});

            } else if(propertyInfo.PropertyType == typeof(int)){

                return new RemoteConfigBinding<long>(
                    key,
                    (int)propertyInfo.GetValue(component, null),
                    (_key) => RemoteConfig.GetLong(_key),
                    (value)=>{propertyInfo.SetValue(component, (int)value, null);});

            } else if(propertyInfo.PropertyType == typeof(long)){

                return new RemoteConfigBinding<long>(
                    key,
                    (long)propertyInfo.GetValue(component, null),
                    (_key) => RemoteConfig.GetLong(_key),
                    (value)=>{propertyInfo.SetValue(component, value, null);});

            } else if(propertyInfo.PropertyType == typeof(string)){

                return new RemoteConfigBinding<string>(
                    key,
                    (string)propertyInfo.GetValue(component, null),
                    (_key) => RemoteConfig.GetString(_key),
                    (value)=>{propertyInfo.SetValue(component, value, null);});

            } else {

                throw new ArgumentException(
                    "Unknown type. type[" + propertyInfo.PropertyType.ToString() + "], "
                    + "objectName[" + component.gameObject.name + "], " 
                    + "componentName [" + component.GetType().ToString() + "]," 
                    + "property[" + propertyInfo.Name +"]");
                
            }
        }
    }
}
