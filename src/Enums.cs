/// <summary>
/// The player count chosen in the menu. One is a human against the computer.
/// </summary>
public enum PlayMode { One, Two, Three, Four }

/// <summary>
/// What a gem payment or a rewarded ad buys: release from a trap, or a cure for a snake bite.
/// </summary>
public enum PowerUps { Trap, AntiVenom }

/// <summary>
/// The prizes of a treasure chest. The lottery sprites carry these names.
/// </summary>
public enum Lottery { Gem, OneMoreThrow, Trap, None }

/// <summary>
/// What a cell does: None is a plain cell, Promotion a ladder foot and Demotion a snake head.
/// </summary>
public enum JumpType { None, Promotion, Demotion, Trap, Lottery, OneMoreThrow }

/// <summary>
/// The way from a cell to the next one: yaw 0, 180, 270 and 90.
/// </summary>
public enum PlayerDirection { Up, Down, Left, Right }
