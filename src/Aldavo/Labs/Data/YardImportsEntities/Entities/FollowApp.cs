/*
 * Maps the FollowApp table: one GUID-keyed row per payload with send and processing times, indexed
 * on ProcessedAt and SentAt.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace Aldavo.Labs.Data.YardImportsEntities.Entities;

[Table("FollowApp")]
[Index(nameof(ProcessedAt), Name = "IX_FollowApp")]
[Index(nameof(SentAt), Name = "IX_FollowApp_1")]
public class FollowApp
{
    [Key]
    [Column("ID")]
    public Guid Id { get; set; }
    
    [Column(TypeName = "datetime")]
    public DateTime SentAt { get; set; }
    
    /// <summary>
    /// Without a length this maps to nvarchar(max).
    /// </summary>
    public string? JsonContent { get; set; }
    
    [Column(TypeName = "datetime")]
    public DateTime? ProcessedAt { get; set; }
    
    public bool HasError { get; set; }
    
    /// <summary>
    /// Stored as varchar(250); SQL Server rejects longer text on save.
    /// </summary>
    [Unicode(false)]
    [StringLength(250)]
    public string? ErrorDetail { get; set; }
}
