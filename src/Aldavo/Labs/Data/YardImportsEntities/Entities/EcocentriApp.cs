/*
 * Maps the EcocentriApp table as a keyless entity: EF Core can query its rows but never tracks,
 * updates or inserts them, despite the ID column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace Aldavo.Labs.Data.YardImportsEntities.Entities;

[Keyless]
[Table("EcocentriApp")]
public class EcocentriApp
{
    [Column("ID")]
    public Guid Id { get; set; }

    /// <summary>
    /// SQL datetime rounds to about 3 ms.
    /// </summary>
    [Column(TypeName = "datetime")]
    public DateTime SentAt { get; set; }
    
    public string? JsonContent { get; set; }
    
    [Column(TypeName = "datetime")]
    public DateTime? ProcessedAt { get; set; }
    
    public bool HasError { get; set; }
    
    public string? ErrorDetail { get; set; }
}
