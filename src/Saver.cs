/*
 * Writes the Game object to one binary file in the persistent data folder and reads it back.
 * Loading gives null when the file is missing or cannot be read, which makes Game.getGame create
 * and save a default game. SaveBinder limits which types the formatter may create.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/**
 * Класс(статический) для сохранения и загоузки игры.
 * 
 */
class Saver
{
    public static string path = Application.persistentDataPath + "/g_astr.dat"; 

    /**
     * Сохранение игры.
     */
    public static void SaveLevels(Game game)
    {
        var bf = new BinaryFormatter();
        // File.Create truncates any existing save, so each save replaces the whole file.
        FileStream file = File.Create(path);
        bf.Serialize(file, game);
        file.Close();
    }

    /**
     * Загрузка игры.
     */
    public static Game LoadGame()
    {
        if (File.Exists(path))
        {
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new SaveBinder();
            FileStream file = File.Open(path, FileMode.Open);
            Game game = null;
            try
            {
                game = (Game)binaryFormatter.Deserialize(file); //deserialize
                // When the version differs, only a missing scores array is added, zero-filled and
                // sized to the capacity of the levels list.
                if (game.version != Game.currentVersion)
                {
                    Debug.Log("Version of game is not equal.");
                    if (game.scores == null)
                    {
                        game.scores = new int[game.levels.Capacity];
                    }
                }
            }
            catch (System.Exception)
            {
                // Any failure, including a type rejected by SaveBinder or a root object that is
                // not a Game, gives null.
                Debug.Log("Failed to LoadLevels.");
                game = null;
            }
            finally
            {
                file.Close();
            }
            return game;
        }
        return null;
    }

    /**
     * Разрешает при загрузке только типы игры и стандартные коллекции.
     */
    class SaveBinder : SerializationBinder
    {
        /// <summary>
        /// Accepts types from Game's assembly, primitives, string, and core-library types in
        /// System.Collections namespaces such as ArrayList; anything else throws.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
            if (type != null
                && (type.Assembly == typeof(Game).Assembly
                    || type.IsPrimitive
                    || type == typeof(string)
                    || (type.Assembly == typeof(object).Assembly
                        && type.Namespace != null
                        && type.Namespace.StartsWith("System.Collections"))))
                return type;
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
}
