namespace LORVAVEX.PROCNASA.GLOBAL
{
    /// <summary>
    /// The user who started the program (login and password from the command line).
    /// </summary>
    public static class gUsuario
    {
        public static string Login { get; set; }
        public static string Password { get; set; }
        public static string Iniciales { get; set; }
    }
}
