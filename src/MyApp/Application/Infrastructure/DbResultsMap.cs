namespace MyApp.Application.Infrastructure.DbMessages
{
    /// <summary>
    /// Maps a database error code to the text key of its message.
    /// </summary>
    public static class DbResultsMap
    {
        public static string GetDbMessageMap(int dbResult) => dbResult switch
        {
            5 or 6 => "La base de dades està ocupada, torneu-ho a provar.",
            19 => "El registre està relacionat amb altres dades.",
            _ => "S'ha produït un error a la base de dades."
        };
    }
}
