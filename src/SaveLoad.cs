/*
 * Keeps the saved games in a static list and stores them with BinaryFormatter in savedGames.gd
 * under persistentDataPath. Save appends Game.current to the list and then rewrites the whole
 * file, so the list grows by one entry per call. Load replaces the list with the file's contents
 * when the file exists. A binder limits which types that file may produce.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


public static class SaveLoad
{

    // store other data
    public static List<Game> savedGames = new List<Game>();


    public static void Save()
    {
        // add Game.current to savedGames
        savedGames.Add(Game.current);

        BinaryFormatter bf = new BinaryFormatter();

        // File.Create replaces any existing file, so each save holds only the current contents of
        // the list.
        FileStream file = File.Create(Application.persistentDataPath + "/savedGames.gd");

        // save it
        // serialize any data saved into /savedgames
        bf.Serialize(file, SaveLoad.savedGames);
        file.Close();
    }


    /// <summary>
    /// When no file exists, savedGames keeps its current contents.
    /// </summary>
    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGames.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveGameBinder();

            using (FileStream file = File.Open(Application.persistentDataPath + "/savedGames.gd", FileMode.Open))
            {
                // deserialize the saved games
                SaveLoad.savedGames = (List<Game>)bf.Deserialize(file);
            }

        }

    }


    // limits the save file to the game's own data classes, simple values and generic collections of them
    private sealed class SaveGameBinder : SerializationBinder
    {
        /// <summary>
        /// Throwing here aborts Deserialize, so Load never assigns the list and savedGames stays
        /// unchanged.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Unexpected type in save file: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // Arrays are judged by their element type, e.g. string[,] passes because string does.
            if (type.IsArray) return IsAllowed(type.GetElementType());
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)) return true;

            bool ownType = type.Assembly == typeof(Game).Assembly;
            // Accepts generic types from the core library's System.Collections.Generic namespace,
            // such as List<Game>, but only if every type argument also passes the check below.
            bool genericCollection = type.IsGenericType && type.Assembly == typeof(List<>).Assembly && type.Namespace == "System.Collections.Generic";
            if (!ownType && !genericCollection) return false;

            if (type.IsGenericType)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument)) return false;
                }
            }
            return true;
        }
    }



}// class
