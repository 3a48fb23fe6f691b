namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    /// <summary>
    /// Todos los registros de la base de datos tienen que tener un campo EstadoSincronizacion de este tipo que indique
    /// el estado en el que se encuentra el registro con respecto a la sincronización hacia el Servidor
    /// </summary>
    public enum SynchronizationState
    {
        /// <summary>
        /// Stored as an integer, so the numeric values must not change once records are saved.
        /// </summary>
        Synchronized = 0,
        New = 1,
        Updated = 2,
        Deleted = 3,
        ChildUpdated = 4
    }
}
