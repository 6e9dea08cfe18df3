/*
 * Enumerates the lines of a reader closure's text reader and exposes each one as a string through
 * both the generic and non-generic enumerator interfaces. The constructor stores the closure and
 * then calls Reset to build the inner line enumerator, so MoveNext works right after construction.
 * MoveNext advances that inner enumerator and caches each line, which both Current properties
 * return.
 */
namespace booi
{
    using System;
    using System.Collections;
    using System.Linq;
    using Boo.Lang;
    using Boo.Lang.Compiler;
    using Boo.Lang.Compiler.Ast;
    using Boo.Lang.Compiler.TypeSystem;
    using Boo.Lang.Compiler.Steps;

    public sealed partial class BooiModule
    {

        internal class ReaderClosure
        {
            public System.IO.TextReader reader;
        }

        public static int Main(string[] argv)
        {
            string name = argv.Length > 0 ? argv[0] : "-";
            ReaderClosure closure = new ReaderClosure();
            closure.reader = name == "-" ? Console.In : System.IO.File.OpenText(name);
            BooCompiler compiler = new BooCompiler();
            compiler.Parameters.Input.Add(new Boo.Lang.Compiler.IO.StringInput(name, string.Join("\n", new LinesGenerator(closure))));
            compiler.Parameters.Pipeline = new Boo.Lang.Compiler.Pipelines.CompileToMemory();
            CompilerContext context = compiler.Run();
            foreach (CompilerError error in context.Errors)
            {
                Console.Error.WriteLine(error.ToString());
            }
            if (context.Errors.Count > 0)
            {
                return 1;
            }
            context.GeneratedAssembly.EntryPoint.Invoke(null, new object[] { argv.Skip(1).ToArray() });
            return 0;
        }

        internal sealed partial class LineGenerator : Boo.Lang.GenericGenerator<string>
        {

            private BooiModule.ReaderClosure closure;

            public LineGenerator(BooiModule.ReaderClosure closure)
            {
                this.closure = closure;
            }

            public override System.Collections.Generic.IEnumerator<string> GetEnumerator()
            {
                return new Enumerator(this.closure);
            }

            [Serializable]
            internal partial class Enumerator : System.Collections.Generic.IEnumerator<string>, System.IDisposable, System.ICloneable
            {

                private BooiModule.ReaderClosure source;
                private System.Collections.Generic.IEnumerator<string> lines;
                private string current;

                public Enumerator(BooiModule.ReaderClosure closure)
                {
                    // The closure must be stored before Reset runs, because Reset reads its
                    // reader.
                    this.source = closure;
                    this.Reset();
                }

                public virtual void Reset()
                {
                    // Replaces the inner enumerator with a new one built from the closure's
                    // reader.
                    this.lines = Boo.Lang.Runtime.TextReaderEnumerator.lines(source.reader).GetEnumerator();
                }

                object System.Collections.IEnumerator.Current
                {
                    get
                    {
                        return this.current;
                    }
                }

                public virtual string Current
                {
                    get
                    {
                        return this.current;
                    }
                }

                public virtual bool MoveNext()
                {
                    if (this.lines.MoveNext())
                    {
                        // Once the lines run out, MoveNext returns false and current keeps the
                        // last line.
                        this.current = this.lines.Current;
                        return true;
                    }
                    return false;
                }

                public virtual object Clone()
                {
                    // MemberwiseClone is shallow, so the clone shares this inner enumerator and
                    // advancing either one advances both.
                    return this.MemberwiseClone();
                }

                public virtual void Dispose()
                {
                    this.lines.Dispose();
                }
            }
        }
    }
}
