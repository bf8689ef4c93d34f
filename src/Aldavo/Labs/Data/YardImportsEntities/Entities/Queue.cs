/*
 * Maps the Queue table: the shared payload and processing columns plus Provider and Scope labels
 * of up to 50 non-Unicode characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Aldavo.Labs.Data.YardImportsEntities.Entities;

[Table("Queue")]
public class Queue
{
    /// <summary>
    /// By EF convention this int key is an identity column, so the database assigns it on insert.
    /// </summary>
    [Key]
    [Column("ID")]
    public int Id { get; set; }
    
    [Column(TypeName = "datetime")]
    public DateTime SentAt { get; set; }
    
    public string? JsonContent { get; set; }

    [Unicode(false)]
    [StringLength(50)]
    public string? Provider { get; set; }

    [Unicode(false)]
    [StringLength(50)]
    public string? Scope { get; set; }
    
    [Column(TypeName = "datetime")]
    public DateTime? ProcessedAt { get; set; }
    
    public bool HasError { get; set; }
    
    [Unicode(false)]
    [StringLength(250)]
    public string? ErrorDetail { get; set; }
}
