namespace Syletix.Claims.Core.Infrastructure.Services.Models
{
    /// <summary>
    /// One option of a radio group: its caption, the value it stands for, and whether it can be chosen.
    /// </summary>
    public class RadioButtonItem
    {
        public string Caption { get; set; }

        public string Value { get; set; }

        public bool Enabled { get; set; } = true;
    }
}
