namespace com.quavanex.alsavel.codegen.Infra.Interfaces
{
    /// <summary>
    /// Commande interface. 
    /// </summary>
    public interface VSDICommand
    {
        /// <summary>
        /// Performs the Do action (may be called several times).
        /// </summary>
        void Do();

        /// <summary>
        /// Performs the Undo action.
        /// </summary>
        void Undo();

        /// <summary>
        /// Performs the Redo action.
        /// </summary>
        void Redo();

        /// <summary>
        /// If undoable.
        /// </summary>
        /// <value>
        /// If undoable.
        /// </value>
        bool Undoable { get; }

        /// <summary>
        /// Indicate if the command has changed the content of the model and so the file generation must be processed.
        /// </summary>
        bool ModelChanged { get; }

    }//VSDICommand.
}//com.quavanex.alsavel.codegen.Infra.Interfaces.
