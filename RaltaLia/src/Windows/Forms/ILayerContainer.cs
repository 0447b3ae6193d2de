namespace RaltaLia.Windows.Forms
{
    /// <summary>A window holding display layers.</summary>
    public interface ILayerContainer
    {
    }
}
