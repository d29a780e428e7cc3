/*
 * Declares the serializable enumerations the game uses for input events, power-ups, swipes,
 * strafing, menus, missions, achievements and sounds.
 */
using UnityEngine;

/// <summary>
/// LENGTH gets the implicit value 2, equal to the number of event entries before it.
/// </summary>
[System.Serializable]
public enum MyEvents { CHANGE_COLOR=0, JUMP = 1, LENGTH }

[System.Serializable]
public enum PowerUps { Magnetism = 0, Ghost = 1, Currency = 2 }


/// <summary>
/// Null comes first, so it is the default value 0.
/// </summary>
[System.Serializable]
public enum SwipeDirection { Null, Duck, Jump, Right, Left };

[System.Serializable]
public enum PauseMenuEvents { Resume = 0, MainMenu = 1 }

[System.Serializable]
public enum ShopMenus { ShopHome = 0, Costumes = 1, Powerups = 2, Utilities = 3, IAPs = 4 }

/// <summary>
/// These names and values 0 to 6 match GlobalAchievementTypes, so casting between the two keeps the
/// same name.
/// </summary>
[System.Serializable]
public enum MissionTypes { Score = 0, Distance = 1, Powerups = 2 , Jump = 3, Duck = 4, Currency = 5, StartGame = 6} 

[System.Serializable]
public enum GlobalAchievementTypes { Score = 0, Distance = 1, Powerups = 2, Jump = 3, Duck = 4, Currency = 5, StartGame = 6 }

[System.Serializable]
public enum MenuSounds { ButtonTap = 0 }

[System.Serializable]
public enum PowerupSounds { CurrencyCollection, PowerupCollection }

[System.Serializable]
public enum StrafeDirection { Strafe_Left, Strafe_Right }
