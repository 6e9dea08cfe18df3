/*
 * Wraps a line-by-line enumeration over source.reader in a string enumerator that can restart, copy
 * itself and release its source. The constructor calls Reset, which builds the inner enumerator;
 * MoveNext advances it and caches each line in _current, which both Current properties return.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using Boo.Lang.Compiler.Ast;
[assembly: AssemblyVersion("2.0.9.5")]
namespace booi
{
    [CompilerGlobalScope]
    public sealed partial class BooiModule
    {
        internal sealed partial class LinesGenerator: Boo.Lang.GenericGenerator<System.String>
        {
            private BooiModule.ReaderClosure closure;
            public LinesGenerator(BooiModule.ReaderClosure closure)
            {
                this.closure = closure;
            }
            public override System.Collections.Generic.IEnumerator<System.String> GetEnumerator()
            {
                return new Enumerator(closure);
            }
            [Serializable()]
            internal class Enumerator: System.Collections.Generic.IEnumerator<System.String>, System.IDisposable, System.ICloneable
            {
                private BooiModule.ReaderClosure source;
                private System.Collections.Generic.IEnumerator<System.String> _enumerator;
                private System.String _current;
                public Enumerator(BooiModule.ReaderClosure source) : base()
                {
                    this.source = source;
                    // Reset must run here so _enumerator is set before the first MoveNext, which
                    // would otherwise throw.
                    Reset();
                }
                public virtual void Reset()
                {
                    _enumerator = Boo.Lang.Runtime.TextReaderEnumerator.lines(source.reader).GetEnumerator();
                }
                object System.Collections.IEnumerator.Current
                {
                    get
                    {
                        return _current;
                    }
                }
                public virtual System.String Current
                {
                    get
                    {
                        return _current;
                    }
                }
                public virtual bool MoveNext()
                {
                    if (!_enumerator.MoveNext())
                    {

                        // _current keeps the last line handed out; before any successful MoveNext
                        // it is null.
                        return false;
                    }
                    _current = _enumerator.Current;
                    return true;
                }
                public virtual object Clone()
                {
                    // The copy is shallow and shares _enumerator, so advancing either copy
                    // advances both, and disposing one disposes both.
                    return MemberwiseClone();
                }
                public virtual void Dispose()
                {
                    _enumerator.Dispose();
                }
            }
        }
    }
}
