using UnityEngine;
using System;
using System.Xml;
using Hive;
using System.IO;
using System.Collections.Generic;

public static class Utils
{
	#region INTERNAL CLASSES

	public enum ArrayType
	{
		Serial,
		Reversed,
		Random,
		HalfRight,
		HalfLeft
	}

	#endregion

	#region MASSIVES SHUFFLING

    /// <summary>
    /// One shared generator, so calls made close together do not get the same seed and the same
    /// sequence.
    /// </summary>
    public static readonly System.Random Random = new System.Random();

    /// <summary>
    /// Performs shuffle of an array
    /// </summary>
    /// <typeparam name="T">Type of an array</typeparam>
    /// <param name="list">Array</param>
    public static void Shuffle<T>(this List<T> list)
    {
        // Swaps each slot with a random slot from itself to the end, so every order is equally
        // likely. An empty list or a single-item list is left as it is.
        for (int i = 0; i < list.Count; ++i)
        {
            var k = Random.Next(i, list.Count);
            var temp = list[i];
            list[i] = list[k];
            list[k] = temp;
        }
    }

    /// <summary>
    /// Gets an array of indices ordered according to the given type
    /// </summary>
    /// <param name="count">Array's length</param>
    /// <param name="type">Order of the array</param>
    /// <returns></returns>
    public static List<int> CreateCustomArray(int count, ArrayType type)
    {
        List<int> res = new List<int>();
        switch (type)
        {
            case ArrayType.HalfRight:
            case ArrayType.HalfLeft:
                // Half orders start at the middle and wrap around; for count 5 this gives 2,3,4
                // then 0,1, so both halves together still cover every index once.
                for (int i = count / 2; i < count; ++i) res.Add(i);
                // count/2 is the size of the lower half; for count 5 it is 2, giving 0,1 here.
                for (int i = 0; i < count / 2; ++i) res.Add(i);
                break;
            default:
                for (int i = 0; i < count; ++i) res.Add(i);
                break;
        }

        switch (type)
        {
            case ArrayType.Reversed: res.Reverse(); break;
            case ArrayType.Random: res.Shuffle(); break;
            // HalfLeft is the HalfRight sequence read backwards.
            case ArrayType.HalfLeft: res.Reverse(); break;
        }

        return res;
    }

	#endregion

	#region Utils

    /// <summary>
    /// Converts seconds into format :
    ///  [minutes] : [seconds]
    ///  
    /// or
    /// 
    ///  [minutes]:[seconds]
    /// 
    /// in case wide flag is false
    /// </summary>
    /// <param name="seconds">Seconds</param>
    /// <param name="wide">Wide flag</param>
    /// <returns></returns>
	public static string SecondsToTime(int seconds, bool wide = true)
	{
		// Minutes are not capped, so 3725 seconds gives "62 : 05"; the seconds are always padded
		// to two digits.
		if (wide)
			return string.Format("{0} : {1:00}", seconds / 60, seconds % 60);
		else
			return string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
	}

	/// <summary>
	/// Resets game cameras according to reference resolution of the game
	/// </summary>
	/// <param name="referenceResolution">Reference resolution</param>
	public static void ResetCameras(Vector2 referenceResolution)
	{
		// Orthographic size is half the visible height, so a reference height of 1080 gives a size
		// of 540.
		Game.Instance.WorldCamera.orthographicSize = referenceResolution.y / 2f;
		Game.Instance.DialogCamera.orthographicSize = referenceResolution.y / 2f;
		
		// Centralizes camera
		Game.Instance.WorldCamera.transform.position = new Vector3(
			referenceResolution.x / 2f,
			referenceResolution.y / 2f,
			0f);
	}
	#endregion

	#region Serialization
	
	/// <summary>
	/// Reads next attribute of the Xml file as integer
	/// </summary>
	/// <param name="reader">Xml file reader</param>
	/// <returns></returns>
	private static int ReadInt32Attribute(this XmlReader reader)
	{
		// Reads whichever attribute comes next, not one found by name, so each element is expected
		// to carry a single "value" attribute.
		reader.MoveToNextAttribute();
		int result = 0;
		// A missing or unparsable value gives 0 rather than throwing.
		Int32.TryParse(reader.Value, out result);
		// Goes back to the element so the caller's Read loop carries on from the element.
		reader.MoveToElement();
		return result;
	}
	
	/// <summary>
	/// Reads next attribute of the Xml file as float
	/// </summary>
	/// <param name="reader">Xml file reader</param>
	/// <returns></returns>
	private static float ReadFloatAttribute(this XmlReader reader)
	{
		reader.MoveToNextAttribute();
		float result = 0;
		// The value is parsed with the current culture, so it has to match the format that
		// WriteFloat writes on the same device.
		float.TryParse(reader.Value, out result);
		reader.MoveToElement();
		return result;
	}
	
	/// <summary>
	/// Reads next attribute of the Xml file as boolean
	/// </summary>
	/// <param name="reader">Xml file reader</param>
	/// <returns></returns>
	private static bool ReadBooleanAttribute(this XmlReader reader)
	{
		reader.MoveToNextAttribute();
		bool result = false;
		// Anything other than "True" or "False" in any case reads as false.
		Boolean.TryParse(reader.Value, out result);
		reader.MoveToElement();
		return result;
	}
	
	/// <summary>
	///  Writes an integer into an Xml file
	///  with markup of a type:
	///  
	///  <[0] value="[1]"/>
	/// </summary>
	/// <param name="writer">Xml file writer</param>
	/// <param name="name">Markup</param>
	/// <param name="value">Integer</param>
	private static void WriteInt32(this XmlWriter writer, string name, int value)
	{
		writer.WriteStartElement(name);
		writer.WriteAttributeString("value", value.ToString());
		writer.WriteEndElement();
	}
	
	/// <summary>
	///  Writes a float into an Xml file
	///  with markup of a type:
	///  
	///  <[0] value="[1]"/>
	/// </summary>
	/// <param name="writer">Xml file writer</param>
	/// <param name="name">Markup</param>
	/// <param name="value">Float</param>
	private static void WriteFloat(this XmlWriter writer, string name, float value)
	{
		writer.WriteStartElement(name);
		// ToString uses the current culture, so the decimal separator can be a comma on some
		// devices.
		writer.WriteAttributeString("value", value.ToString());
		writer.WriteEndElement();
	}
	
	/// <summary>
	///  Writes a boolean value into an Xml file
	///  with markup of a type:
	///  
	///  <[0] value="[1]"/>
	/// </summary>
	/// <param name="writer">Xml file writer</param>
	/// <param name="name">Markup</param>
	/// <param name="value">Boolean value</param>
	private static void WriteBoolean(this XmlWriter writer, string name, bool value)
	{
		writer.WriteStartElement(name);
		writer.WriteAttributeString("value", value.ToString());
		writer.WriteEndElement();
	}

	private static void CreateDevelopmentFiles()
	{
		// In development mode, copies the bundled defaults into internal storage once so they can
		// be edited there; existing files are never overwritten.
		var path = HiveFoundation.Instance.InternalStoragePath;
		
		//Copy default global settings to internal storage
		var gsFilePath = Path.Combine(path, "globalSettings.xml");
		
		if (!File.Exists(gsFilePath))
		{
			// This throws if the resource is missing, because the loaded asset is used without a
			// null check.
			var gsFileText = Resources.Load<TextAsset>("Levels/globalSettings");
			var gsFileLocal = File.Create(gsFilePath);
			gsFileLocal.Write(gsFileText.bytes, 0, gsFileText.bytes.Length);
			gsFileLocal.Close();
		}		

		// The bound is inclusive, so levels 0 through LevelsTotal each need a levelSettings
		// resource.
		for (int i = 0; i <= Units.LevelsTotal; ++i)
		{
			//Copy default level settings to internal storage
			var lsFilePath = Path.Combine(path, string.Format("levelSettings{0}.xml", i));
			
			if (!File.Exists(lsFilePath))
			{
				var lsFileText = Resources.Load<TextAsset>(string.Format("Levels/levelSettings{0}", i));
				var lsFileLocal = File.Create(lsFilePath);
				lsFileLocal.Write(lsFileText.bytes, 0, lsFileText.bytes.Length);
				lsFileLocal.Close();
			}
		}
	}

	/// <summary>
	///  Loads level settings of current level from Xml file
	///  placed to resources or, in development mode, to internal storage
	/// </summary>
	public static void LoadLevel()
	{
		XmlReader reader = null;
		var level = Player.CurrentLevel;
		var field = FieldManager.Instance;
		// When this is on, settings come from editable files in internal storage instead of the
		// built-in resources.
		var dev = field.developmentLoad;
		var settings = field.fieldSettings;
		
		// Retrieve level properties 
		// from internal storage or resources
		if (dev)
		{
			// Makes sure the file exists before opening it; otherwise XmlReader.Create would throw
			// on the first run.
			CreateDevelopmentFiles();

			//Use the file placed in internal storage
			var path = HiveFoundation.Instance.InternalStoragePath;
			var filePath = Path.Combine(path, string.Format("levelSettings{0}.xml", level));
			reader = XmlReader.Create(filePath);
		}
		else
		{
			//Retrieve internal sorage properties from file placed in Resources folder
			reader = XmlReader.Create(new StringReader(Resources.Load<TextAsset>(string.Format("Levels/levelSettings{0}", level)).text));
		}
		
		using (reader)
		while (reader.Read())
		{
			// Only elements that carry attributes are matched; unknown names are ignored, so a
			// field missing from the file keeps its current value.
			if (reader.HasAttributes)
			{
				switch (reader.Name)
				{
					//Width of game field
				case "fieldWidth":
					settings.width = reader.ReadInt32Attribute();
					break;
					//Height of game field
				case "fieldHeight":
					settings.height = reader.ReadInt32Attribute();
					break;
					//Block layers count
				case "blockLayers":
					settings.blockLayers = reader.ReadInt32Attribute();
					break;
					//Only random
				case "randomOnly":
					settings.randomOnly = reader.ReadBooleanAttribute();
					break;
					// Block spawn speed
				case "blockSpeed":
					settings.blockSpeed = reader.ReadInt32Attribute();
					break;
					// Type of playfield (normal or inverted)
				case "fieldType":
					// The integer is cast to the enum without a check, so a number in the file
					// with no matching enum member is still stored.
					settings.type = (GameFieldType)reader.ReadInt32Attribute();
					break;
					// Form of playfield (flat or with stairs of one side)
				case "fieldForm":
					settings.form = (GameFieldForm)reader.ReadInt32Attribute();
					break;
					// Maximum length of space
				case "maxSpaceSize":
					settings.maxSpaceSize = reader.ReadInt32Attribute();
					break;
					// Minimum count of spikes in a line
				case "minSpikesInLine":
					settings.minSpikesInLine = reader.ReadInt32Attribute();
					break;
					// Maximum count of spikes in a line
				case "maxSpikesInLine":
					settings.maxSpikesInLine = reader.ReadInt32Attribute();
					break;
					// Minimum spike size
				case "minSpikeSize":
					settings.minSpikeSize = reader.ReadInt32Attribute();
					break;
					// Maximum spike size
				case "maxSpikeSize":
					settings.maxSpikeSize = reader.ReadInt32Attribute();
					break;
					// Vertical distance between spikes
				case "spikesVerticalDistance":
					settings.spikesVerticalDistance = reader.ReadInt32Attribute();
					break;
					// Type of game speed
				case "gameSpeedType":
					settings.gameSpeedType = (GameSpeedType)reader.ReadInt32Attribute();
					break;
					// Initial game speed
				case "startGameSpeed":
					settings.startGameSpeed = reader.ReadInt32Attribute();
					break;
					// Final game speed
				case "endGameSpeed":
					settings.endGameSpeed = reader.ReadInt32Attribute();
					break;
					// Vertical distance between coins
				case "coinsVerticalDistance":
					settings.coinsVerticalDistance = reader.ReadInt32Attribute();
					break;
					// Is spiked blocks are available
				case "spikedBlocksEnabled":
					settings.hasSpikedBlocks = reader.ReadBooleanAttribute();
					break;
					// Is slime blocks are available
				case "slimedBlocksEnabled":
					settings.hasSlimedBlocks = reader.ReadBooleanAttribute();
					break;
					// Is hot blocks are available
				case "hotBlocksEnabled":
					settings.hasHotBlocks = reader.ReadBooleanAttribute();
					break;
					// Is cannon blocks are available
				case "cannonBlocksEnabled":
					settings.hasCannonBlocks = reader.ReadBooleanAttribute();
					break;
					// Is vertical cannon blocks are available
				case "verticalCannonBlocksEnabled":
					settings.hasVerticalCannonBlocks = reader.ReadBooleanAttribute();
					break;
					// Is spring blocks are available
				case "springBlocksEnabled":
					settings.hasSpringBlocks = reader.ReadBooleanAttribute();
					break;
					// Is ice blocks are available
				case "iceBlocksEnabled":
					settings.hasIceBlocks = reader.ReadBooleanAttribute();
					break;
					// Period in seconds between each wave
				case "corePeriod":
					settings.corePeriod = reader.ReadInt32Attribute();
					break;
					// If true, disables down spike generation
				case "disableDownSpikes":
					settings.disableDownSpikes = reader.ReadBooleanAttribute();
					break;
					// Skin applied to foreground
				case "foregroundSkin":
					settings.foregroundSkinID = reader.ReadInt32Attribute();
					break;
					// Skin applied to background
				case "backgroundSkin":
					settings.backgroundSkinID = reader.ReadInt32Attribute();
					break;
				default:
					break;
				}
			}
		}
		// The using above closes the file also when parsing throws.
		reader.Close();
	}

	/// <summary>
	///  Loads global game settings from Xml file
	///  placed to resources or, in development mode, to internal storage
	/// </summary>
	public static void LoadGlobalSettings()
	{
		XmlReader reader = null;
		var field = FieldManager.Instance;
		var dev = field.developmentLoad;
		var fieldSettings = field.fieldSettings;
		var settings = field.characterSettings;
		
		if (dev)
		{
			CreateDevelopmentFiles();
			
			//Retrieve properties from file placed in internal storage
			var path = HiveFoundation.Instance.InternalStoragePath;
			reader = XmlReader.Create(Path.Combine(path, "globalSettings.xml"));
		}
		else
		{
			//Retrieve internal sorage properties from file placed in Resources folder
			reader = XmlReader.Create(new StringReader(Resources.Load<TextAsset>("Levels/globalSettings").text));
		}
		
		using (reader)
		while (reader.Read())
		{
			if (reader.HasAttributes)
			{
				switch (reader.Name)
				{
					// Hero speed
				case "characrerSpeed":
					settings.speed = reader.ReadInt32Attribute();
					break;
					// Hero acceleration
				case "characrerAcceleration":
					settings.acceleration = reader.ReadInt32Attribute();
					break;
					// Hero gravity
				case "characrerGravity":
					settings.gravity = reader.ReadInt32Attribute();
					break;
					// Hero jump force
				case "characrerJumpForce":
					settings.jumpForce = reader.ReadInt32Attribute();
					break;
					// Hero reduced speed
				case "slimeReducedSpeed":
					settings.speedReducement = reader.ReadInt32Attribute();
					break;
					// Hero turn delay 
				case "turnDelay":
					// The only float setting here, so it is the only one affected by the current
					// culture's number format.
					settings.turnDelay = reader.ReadFloatAttribute();
					break;
					// Chance of coins to appear between spikes [0, 100]
				case "chanceOfCoins":
					fieldSettings.chanceOfCoins = reader.ReadInt32Attribute();
					break;
					// Chance of big coins to appear between spikes [0, 100]
				case "chanceOfBigCoins":
					fieldSettings.chanceOfBigCoins = reader.ReadInt32Attribute();
					break;
					// Chance of bombs to appear between spikes [0, 100]
				case "chanceOfBombs":
					fieldSettings.chanceOfBombs = reader.ReadInt32Attribute();
					break;
					// Chance of heart to appear between spikes [0, 100]
				case "chanceOfHearts":
					fieldSettings.chanceOfHearts = reader.ReadInt32Attribute();
					break;
					// Count of spikes per one level to increase difficulty
				case "spikesOnFieldIncrement":
					// Stored on the field manager itself, not in fieldSettings.
					field.spikesOnFieldIncrement = reader.ReadInt32Attribute();
					break;
					// Maximum count of spikes to appear
				case "spikesOnFieldMax":
					field.spikesOnFieldMax = reader.ReadInt32Attribute();
					break;
				default:
					break;
				}
				
			}
		}
		reader.Close();
	}

    /// <summary>
    ///  Saves level settings to Xml file placed to internal storage
    /// </summary>
	public static void SaveLevel()
	{
		var level = Player.CurrentLevel;
		var field = FieldManager.Instance;
		var settings = field.fieldSettings;
		
		//Create XmlWriter
		var wsettings = new XmlWriterSettings();
		wsettings.Indent = true;
		wsettings.IndentChars = "\t";
		var filePath = Path.Combine(HiveFoundation.Instance.InternalStoragePath, string.Format("levelSettings{0}.xml", level));
		// XmlWriter.Create overwrites any existing file at this path.
		var writer = XmlWriter.Create(filePath, wsettings);
		
		// Write level properties 
		writer.WriteStartElement("level");
		// Width of game field
		writer.WriteInt32("fieldWidth", settings.width);
		// Height of game field
		writer.WriteInt32("fieldHeight", settings.height);
		// Block layers count
		writer.WriteInt32("blockLayers", settings.blockLayers);
		// Only random
		writer.WriteBoolean("randomOnly", settings.randomOnly);
		// Block spawn speed
		writer.WriteInt32("blockSpeed", (int)settings.blockSpeed);
		// Type of playfield (normal or inverted)
		writer.WriteInt32("fieldType", (int)settings.type);
		// Form of playfield (flat or with stairs of one side)
		writer.WriteInt32("fieldForm", (int)settings.form);
		// Maximum length of space
		writer.WriteInt32("maxSpaceSize", settings.maxSpaceSize);
		// Minimum count of spikes in a line
		writer.WriteInt32("minSpikesInLine", settings.minSpikesInLine);
		// Maximum count of spikes in a line
		writer.WriteInt32("maxSpikesInLine", settings.maxSpikesInLine);
		// Minimum spike size
		writer.WriteInt32("minSpikeSize", settings.minSpikeSize);
		// Maximum spike size
		writer.WriteInt32("maxSpikeSize", settings.maxSpikeSize);
		// Vertical distance between spikes
		writer.WriteInt32("spikesVerticalDistance", settings.spikesVerticalDistance);
		// Type of game speed
		writer.WriteInt32("gameSpeedType", (int)settings.gameSpeedType);
		// Initial game speed
		writer.WriteInt32("startGameSpeed", (int)settings.startGameSpeed);
		// Final game speed
		writer.WriteInt32("endGameSpeed", (int)settings.endGameSpeed);
		// Vertical distance between coins
		writer.WriteInt32("coinsVerticalDistance", settings.coinsVerticalDistance);
		// Is spiked blocks are available
		writer.WriteBoolean("spikedBlocksEnabled", settings.hasSpikedBlocks);
		// Is slime blocks are available
		writer.WriteBoolean("slimedBlocksEnabled", settings.hasSlimedBlocks);
		// Is hot blocks are available
		writer.WriteBoolean("hotBlocksEnabled", settings.hasHotBlocks);
		// Is cannon blocks are available
		writer.WriteBoolean("cannonBlocksEnabled", settings.hasCannonBlocks);
		// Is vertical cannon blocks are available
		writer.WriteBoolean("verticalCannonBlocksEnabled", settings.hasVerticalCannonBlocks);
		// Is spring blocks are available
		writer.WriteBoolean("springBlocksEnabled", settings.hasSpringBlocks);
		// Is ice blocks are available
		writer.WriteBoolean("iceBlocksEnabled", settings.hasIceBlocks);
		// Period in seconds between each wave
		writer.WriteInt32("corePeriod", settings.corePeriod);
		// If true, disables down spike generation
		writer.WriteBoolean("disableDownSpikes", settings.disableDownSpikes);
		// Skin applied to foreground
		writer.WriteInt32("foregroundSkin", settings.foregroundSkinID);
		// Skin applied to background
		writer.WriteInt32("backgroundSkin", settings.backgroundSkinID);
		
		// Flush and then Close so the buffered output reaches the file; an exception before this
		// point leaves the file incomplete.
		writer.Flush();
		writer.Close();
	}

	/// <summary>
	///  Saves global game settings to Xml file placed to internal storage
	/// </summary>
	public static void SaveGlobalSettings()
	{
		var field = FieldManager.Instance;
		var fieldSettings = field.fieldSettings;
		var settings = field.characterSettings;
		
		//Create XmlWriter
		var wsettings = new XmlWriterSettings();
		wsettings.Indent = true;
		wsettings.IndentChars = "\t";
		// Overwrites globalSettings.xml in internal storage.
		var writer = XmlWriter.Create(Path.Combine(HiveFoundation.Instance.InternalStoragePath, "globalSettings.xml"), wsettings);
		
		// Write game settings 
		writer.WriteStartElement("settings");
		// Hero speed
		writer.WriteInt32("characrerSpeed", settings.speed);
		// Hero acceleration
		writer.WriteInt32("characrerAcceleration", settings.acceleration);
		// Hero gravity
		writer.WriteInt32("characrerGravity", settings.gravity);
		// Hero jump force
		writer.WriteInt32("characrerJumpForce", settings.jumpForce);
		// Hero reduced speed
		writer.WriteInt32("slimeReducedSpeed", settings.speedReducement);
		// Hero turn delay 
		writer.WriteFloat("turnDelay", settings.turnDelay);
		// Chance of coins to appear [0, 100]
		writer.WriteInt32("chanceOfCoins", fieldSettings.chanceOfCoins);
		// Chance of big coins to appear [0, 100]
		writer.WriteInt32("chanceOfBigCoins", fieldSettings.chanceOfBigCoins);
		// Chance of bombs to appear [0, 100]
		writer.WriteInt32("chanceOfBombs", fieldSettings.chanceOfBombs);
		// Chance of heart to appear [0, 100]
		writer.WriteInt32("chanceOfHearts", fieldSettings.chanceOfHearts);
		// Count of spikes per one level to increase difficulty
		writer.WriteInt32("spikesOnFieldIncrement", field.spikesOnFieldIncrement);
		// Maximum count of spikes to appear
		writer.WriteInt32("spikesOnFieldMax", field.spikesOnFieldMax);
		
		writer.Flush();
		writer.Close();
	}

	#endregion
}
