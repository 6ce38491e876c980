/*
 * Gathers a fixed set of text keys, plus one separator character, as constants in one class so
 * every caller spells each key the same way. Each value is a const, so callers get the text
 * itself, and editing a value changes the key wherever it is used.
 */
using UnityEngine;


/// <summary>
/// Holds no instance state: every member is const and is reached through the type name, so an
/// instance is never needed.
/// </summary>
public class PrefKeys {

	public const string debugEnabled = "debugEnabled";
	
	/// <summary>
	/// Unlike most entries, these two begin with an underscore and read as fragments rather than
	/// whole keys.
	/// </summary>
	public const string levelPrefPrefix = "_level";
	public const string custLevelPrefix = "_custom";

	public const string lastPlayedLevel = "LastPlayedLevel";

	public const string tutorialCompleted = "tutorialCompleted";
	public const string jumpToLevelSelect = "jumpToLevelSelect";
	
	public const string numTimesUntilShowRating = "numTimesUntilShowRating";

	public const string firstLoadHappened = "firstLoadHappened";
	public const string numTimesLaunched = "numTimesLaunched";
	/// <summary>
	/// The three launch counters are distinct keys, so each tally is kept apart from the others.
	/// </summary>
	public const string versionOhNineNumTimesLaunched = "versionOhNineNumTimesLaunched";
	public const string versionOneNumTimesLaunched = "versionOneNumTimesLaunched";

	public const string volumeIndex = "volumeIndex";
	public const string musicIndex = "musicIndex";
	public const string mouseLookIndex = "mouseLookIndex";
	public const string mouseSensitivityIndex = "mouseSensitivityIndex";
	public const string tiltSensitivityIndex = "tiltSensitivityIndex";
	public const string controlSchemeIndex = "controlSchemeIndex";

	public const string qualityLevel = "qualityLevel";
	
	public const string dofSetting = "dofSetting";
	
	public const string playerTeeth = "playerTeeth";
	/// <summary>
	/// The key text spells "Kneecaps" with a lowercase c, unlike the constant's name; the value,
	/// not the name, is the key.
	/// </summary>
	public const string playerKneeCaps = "playerKneecaps";

	public const string totalJumps = "totalJumps";
	public const string totalKisses = "totalKisses";
	public const string totalHugs = "totalHugs";
	public const string totalPoints = "totalPoints";
	public const string totalPlates = "totalPlates";
	

	public const string playerGloveEnabled = "playerGloveEnabled";
	public const string playerSprayCanEnabled = "playerSprayCanEnabled";
	public const string playerCaffeineEnabled = "playerCaffeineEnabled";
	




	public const string nebinIndex = "nebinIndex";
	public const string awesomeNebinIndex = "awesomeNebinIndex";
	public const string mapSelectionIndex = "mapSelectionIndex";
	public const string mapFilename = "mapFilename";

	/// <summary>
	/// These fragments carry no trailing separator, so code that extends them must add its own.
	/// </summary>
	public const string unlockedPrefix = "unlocked";
	public const string starsPrefix = "stars";


	//dev
	public const string editorPlatformOverride = "editorPlatformOverride";
	
	public const string previouslySelectedNormalLevelButton = "previouslySelectedNormalLevelButton";
	public const string previouslySelectedAwesomeLevelButton = "previouslySelectedAwesomeLevelButton";
	public const string previouslySelectedDLCLevelButton = "previouslySelectedDLCLevelButton";
	public const string previouslySelectedDLCLevelButtonWasDLCPack = "previouslySelectedDLCLevelButtonWasDLCPack";
	public const string previouslySelectedLevelGallery = "previouslySelectedLevelGallery";
	
	/// <summary>
	/// The only member that is a char rather than a string.
	/// </summary>
	public const char prefDelimiter = '%';
	
	public const string useDualJoysticks = "useDualJoysticks";
	public const string useAccelerometerMove = "useAccelerometerMove";
	
	public const string camAssist = "camAssist";
	
	public const string tapToJumpSeenBefore = "tapToJumpSeenBefore";
	
	public const string lsTutSeen = "lsTutSeen";
	public const string readyToSeeLsTut = "readyToSeeLsTut";
	
	public const string useCalnevexLevel = "useCalnevexLevel";
	
	public const string nextCardboardLevelName = "nextCardboardLevelName";
	
}
