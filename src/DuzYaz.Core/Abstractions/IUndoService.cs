/*
 * Counted store of undo entries with push, pop-last and clear operations.
 */
namespace DuzYaz.Core.Abstractions;

using DuzYaz.Core.Models;

public interface IUndoService
{
    int Count { get; }

    void Push(UndoEntry entry);

    UndoEntry PopLast();

    void Clear();
}
