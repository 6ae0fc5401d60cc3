/// <summary>
/// Image formats Tga and Jpg, backed by int values 0 and 1.
/// </summary>
public enum IMGFormat : int { Tga, Jpg };
