namespace Model.Commands
{
    /// <summary>
    /// The outcome of a command the unit carried out; Elapsed is in milliseconds.
    /// </summary>
    public class CommandStatus
    {
        public string Command { get; set; }
        public bool Status { get; set; }
        public string Message { get; set; }
        public long Elapsed { get; set; }
    }
}
