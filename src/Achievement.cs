/// <summary>
/// The type of AchievementListener's field; nothing creates or calls it.
/// </summary>
public class Achievement {
}
