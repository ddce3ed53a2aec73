namespace XNACS1Lib
{
    /// <summary>
    /// An object drawn with a model; Model is the model's resource name.
    /// </summary>
    public class XNACS1ModelObject
    {
        public string Model { get; set; }
    }
}
