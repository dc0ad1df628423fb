namespace AltaVel
{
    /// <summary>
    /// An overlay prompt of MenuPrincipal2 that is shown and hidden in place.
    /// </summary>
    public interface IPrompt
    {
        void Show();
        void Hide();
    }
}
