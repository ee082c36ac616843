namespace ZALTELIO.Utilities.Enum
{
    /// <summary>
    /// The label CourseHelper gives a record. None is the default until CourseHelper runs.
    /// </summary>
    public enum CourseType
    {
        None,
        Forward,
        Back,
        Right,
        Left
    }
}
