/// <summary>
/// Prefab sets of the catalogue: in-game objects and shop models.
/// </summary>
public enum TemplatePrefabKinds
{
    GAME,
    MODEL
}
