/*
 * Holds the table for mathematical symbols, typographic marks and TeX special characters, each
 * mapped to its LaTeX spelling. Only Dictionary1 is filled, and the base TeXTranslator methods do
 * the work in both directions. Values written as $...$ pass through TranslateToLaTeX unchanged,
 * values that start with a backslash are wrapped in braces, and any other value is inserted as it
 * stands. On the way back, the base TranslateToUnicode replaces each value with its key, walking
 * the keys in character order.
 */
namespace ZenlaNia.Citavi.DataExchange
{
    class SymbolTranslator : TeXTranslator
    {
        internal SymbolTranslator()
            : base() { }

        internal override void Inititalize()
        {
            // Math symbols carry their own $ delimiters, so each becomes a separate inline
            // formula: '∞' gives "$\infty$".
            Dictionary1.Add('ℵ', @"$\aleph$");
            Dictionary1.Add('ℏ', @"$\hbar$");
            Dictionary1.Add('ℓ', @"$\ell$");
            Dictionary1.Add('℘', @"$\wp$");
            Dictionary1.Add('ℜ', @"$\Re$");
            Dictionary1.Add('ℑ', @"$\Im$");
            Dictionary1.Add('∂', @"$\partial$");
            Dictionary1.Add('∞', @"$\infty$");
            Dictionary1.Add('□', @"$\Box$");
            Dictionary1.Add('′', @"$\prime$");
            Dictionary1.Add('∅', @"$\emptyset$");
            Dictionary1.Add('∇', @"$\nabla$");
            Dictionary1.Add('√', @"$\surd$");
            Dictionary1.Add('⊤', @"$\top$");
            Dictionary1.Add('⊥', @"$\bot$");
            // The value is backslash and bar, the double vertical bar command, inside math mode.
            Dictionary1.Add('∥', @"$\|$");
            Dictionary1.Add('∠', @"$\angle$");
            // The key is the backslash character itself; writing it as $\backslash$ keeps a
            // literal backslash in the text from starting a command.
            Dictionary1.Add('\\', @"$\backslash$");
            // '◇' and '⋄' share "$\diamond$"; the base TranslateToUnicode reaches '⋄' first
            // because it sorts lower in Dictionary1, so that text is read back as '⋄'.
            Dictionary1.Add('◇', @"$\diamond$");
            Dictionary1.Add('∀', @"$\forall$");
            Dictionary1.Add('∃', @"$\exists$");
            Dictionary1.Add('♭', @"$\flat$");
            Dictionary1.Add('♮', @"$\natural$");
            Dictionary1.Add('♯', @"$\sharp$");
            Dictionary1.Add('♣', @"$\clubsuit$");
            Dictionary1.Add('♢', @"$\diamondsuit$");
            Dictionary1.Add('♡', @"$\heartsuit$");
            Dictionary1.Add('♠', @"$\spadesuit$");
            Dictionary1.Add('∑', @"$\sum$");
            Dictionary1.Add('⋂', @"$\bigcap$");
            Dictionary1.Add('∏', @"$\prod$");
            Dictionary1.Add('∐', @"$\coprod$");
            Dictionary1.Add('⋃', @"$\bigcup$");
            Dictionary1.Add('∫', @"$\int$");
            Dictionary1.Add('⋁', @"$\bigvee$");
            Dictionary1.Add('∮', @"$\oint$");
            Dictionary1.Add('⋀', @"$\bigwedge$");
            Dictionary1.Add('±', @"$\pm$");
            Dictionary1.Add('∩', @"$\cap$");
            Dictionary1.Add('∨', @"$\vee$");
            Dictionary1.Add('∓', @"$\mp$");
            Dictionary1.Add('∪', @"$\cup$");
            Dictionary1.Add('∧', @"$\wedge$");
            Dictionary1.Add('⊎', @"$\uplus$");
            Dictionary1.Add('⊕', @"$\oplus$");
            Dictionary1.Add('⋅', @"$\cdot$");
            Dictionary1.Add('⊓', @"$\sqcap$");
            Dictionary1.Add('⊖', @"$\ominus$");
            Dictionary1.Add('×', @"$\times$");
            Dictionary1.Add('⊔', @"$\sqcup$");
            Dictionary1.Add('⊗', @"$\otimes$");
            Dictionary1.Add('∗', @"$\ast$");
            Dictionary1.Add('◁', @"$\triangleleft$");
            Dictionary1.Add('⊘', @"$\oslash$");
            Dictionary1.Add('⋆', @"$\star$");
            Dictionary1.Add('▷', @"$\triangleright$");
            Dictionary1.Add('⊙', @"$\odot$");
            Dictionary1.Add('⋄', @"$\diamond$");
            Dictionary1.Add('≀', @"$\wr$");
            Dictionary1.Add('†', @"$\dagger$");
            Dictionary1.Add('∘', @"$\circ$");
            Dictionary1.Add('◯', @"$\bigcirc$");
            Dictionary1.Add('‡', @"$\ddagger$");
            Dictionary1.Add('∙', @"$\bullet$");
            Dictionary1.Add('÷', @"$\div$");
            Dictionary1.Add('△', @"$\bigtriangleup$");
            Dictionary1.Add('▽', @"$\bigtriangledown$");
            Dictionary1.Add('⊴', @"$\unlhd$");
            Dictionary1.Add('⊲', @"$\lhd$");
            Dictionary1.Add('⊳', @"$\rhd$");
            Dictionary1.Add('⊵', @"$\unrhd$");
            Dictionary1.Add('≤', @"$\leq$");      // also \le    
            Dictionary1.Add('≥', @"$\geq$");      // also \ge    
            Dictionary1.Add('≡', @"$\equiv$");
            Dictionary1.Add('≺', @"$\prec$");
            Dictionary1.Add('≻', @"$\succ$");
            Dictionary1.Add('∼', @"$\sim$");
            Dictionary1.Add('≼', @"$\preceq$");
            Dictionary1.Add('≽', @"$\succeq$");
            Dictionary1.Add('≃', @"$\simeq$");
            Dictionary1.Add('≪', @"$\ll$");
            Dictionary1.Add('≫', @"$\gg$");
            Dictionary1.Add('≍', @"$\asymp$");
            Dictionary1.Add('⊂', @"$\subset$");
            Dictionary1.Add('⊃', @"$\supset$");
            Dictionary1.Add('≈', @"$\approx$");
            Dictionary1.Add('⊆', @"$\subseteq$");
            Dictionary1.Add('⊇', @"$\supseteq$");
            Dictionary1.Add('≅', @"$\cong$");
            Dictionary1.Add('⊑', @"$\sqsubseteq$");
            Dictionary1.Add('⊒', @"$\sqsupseteq$");
            Dictionary1.Add('⋈', @"$\bowtie$");
            Dictionary1.Add('∈', @"$\in$");
            Dictionary1.Add('∋', @"$\ni$");   // also \owns
            Dictionary1.Add('∝', @"$\propto$");
            Dictionary1.Add('⊢', @"$\vdash$");
            Dictionary1.Add('⊣', @"$\dashv$");
            Dictionary1.Add('⊨', @"$\models$");
            Dictionary1.Add('⌣', @"$\smile$");
            Dictionary1.Add('∣', @"$\mid$");
            Dictionary1.Add('≐', @"$\doteq$");
            Dictionary1.Add('⌢', @"$\frown$");
            Dictionary1.Add('⊏', @"$\sqsubset$");
            Dictionary1.Add('⊐', @"$\sqsupset$");
            // Negated relations put \not before the relation inside one $...$ span, e.g. '≠' gives
            // "$\not=$".
            Dictionary1.Add('≮', @"$\not<$");
            Dictionary1.Add('≯', @"$\not>$");
            Dictionary1.Add('≠', @"$\not=$");
            Dictionary1.Add('≰', @"$\not\leq$");
            Dictionary1.Add('≱', @"$\not\geq$");
            Dictionary1.Add('≢', @"$\not\equiv$");
            Dictionary1.Add('⊀', @"$\not\prec$");
            Dictionary1.Add('⊁', @"$\not\succ$");
            Dictionary1.Add('≁', @"$\not\sim$");
            Dictionary1.Add('⋠', @"$\not\preceq$");
            Dictionary1.Add('⋡', @"$\not\succeq$");
            Dictionary1.Add('≄', @"$\not\simeq$");
            Dictionary1.Add('⊄', @"$\not\subset$");
            Dictionary1.Add('⊅', @"$\not\supset$");
            Dictionary1.Add('≉', @"$\not\approx$");
            Dictionary1.Add('⊈', @"$\not\subseteq$");
            Dictionary1.Add('⊉', @"$\not\supseteq$");
            Dictionary1.Add('≇', @"$\not\cong$");
            Dictionary1.Add('⋢', @"$\not\sqsubseteq$");
            Dictionary1.Add('⋣', @"$\not\sqsupseteq$");
            Dictionary1.Add('≭', @"$\not\asymp$");
            Dictionary1.Add('←', @"$\leftarrow$");
            Dictionary1.Add('↑', @"$\uparrow$");
            Dictionary1.Add('⇐', @"$\Leftarrow$");
            Dictionary1.Add('⇑', @"$\Uparrow$");
            Dictionary1.Add('→', @"$\rightarrow$");
            Dictionary1.Add('↓', @"$\downarrow$");
            Dictionary1.Add('⇒', @"$\Rightarrow$");
            Dictionary1.Add('⇓', @"$\Downarrow$");
            Dictionary1.Add('↔', @"$\leftrightarrow$");
            Dictionary1.Add('↕', @"$\updownarrow$");
            Dictionary1.Add('⇔', @"$\Leftrightarrow$");
            Dictionary1.Add('⇕', @"$\Updownarrow$");
            Dictionary1.Add('↦', @"$\mapsto$");
            Dictionary1.Add('↗', @"$\nearrow$");
            Dictionary1.Add('↩', @"$\hookleftarrow$");
            Dictionary1.Add('↪', @"$\hookrightarrow$");
            Dictionary1.Add('↘', @"$\searrow$");
            Dictionary1.Add('↼', @"$\leftharpoonup$");
            Dictionary1.Add('⇀', @"$\rightharpoonup$");
            Dictionary1.Add('↙', @"$\swarrow$");
            Dictionary1.Add('↽', @"$\leftharpoondown$");
            Dictionary1.Add('⇁', @"$\rightharpoondown$");
            Dictionary1.Add('↖', @"$\nwarrow$");
            Dictionary1.Add('⇌', @"$\rightleftharpoons$");
            Dictionary1.Add('↝', @"$\leadsto$");
            Dictionary1.Add('⋮', @"$\vdots$");
            Dictionary1.Add('⋯', @"$\cdots$");
            Dictionary1.Add('⋱', @"$\ddots$");
            Dictionary1.Add('…', @"$\ldots$");
            // The value starts with a backslash, so TranslateToLaTeX writes '{' as "{\{}".
            Dictionary1.Add('{', @"\{");
            // commands requiring math mode, possibly using the textcomp package
            Dictionary1.Add('⌊', @"\lfloor");
            Dictionary1.Add('⌈', @"\lceil");
            Dictionary1.Add('}', @"\}");
            Dictionary1.Add('⌋', @"\rfloor");
            Dictionary1.Add('⌉', @"\rceil");
            Dictionary1.Add('©', @"\copyright"); 
            Dictionary1.Add('£', @"\pounds");
            Dictionary1.Add('®', @"\circledR");
            Dictionary1.Add('€', @"\text\euro");
            Dictionary1.Add('™', @"\texttrademark");
            Dictionary1.Add('–', @"--");
            Dictionary1.Add('‐', @"--");
            Dictionary1.Add('—', @"---");
            // The minus sign is set as "$-$" because a single hyphen in math mode prints as a
            // minus sign.
            Dictionary1.Add('−', @"$-$");
            Dictionary1.Add('″', @"$''$");
            Dictionary1.Add('‴', @"$'''$");
            // The inverted marks use the TeX ligatures !` and ?`.
            Dictionary1.Add('¡', @"!`");
            Dictionary1.Add('¿', @"?`");
            // These values already start with a brace, so TranslateToLaTeX inserts them unchanged;
            // 'ł' has the bare "\l" and ends up in the same braced form "{\l}" through the
            // backslash rule.
            Dictionary1.Add('œ', @"{\oe}");
            Dictionary1.Add('Œ', @"{\OE}");
            Dictionary1.Add('æ', @"{\ae}");
            Dictionary1.Add('Æ', @"{\AE}");
            // 'Å' also appears in the Latin table as "\AA"; both tables produce "{\AA}" on output.
            Dictionary1.Add('Å', @"{\AA}");
            Dictionary1.Add('ø', @"{\o}");
            Dictionary1.Add('Ø', @"{\O}");
            Dictionary1.Add('ł', @"\l");
            Dictionary1.Add('Ł', @"{\L}");
            Dictionary1.Add('ß', @"{\ss}");
            Dictionary1.Add('§', @"{\S}");
            Dictionary1.Add('¶', @"{\P}");
            // The underscore is written braced as "{\_}", since a bare _ is the subscript
            // character in math mode.
            Dictionary1.Add('_', @"{\_}");
            // reserved TeX special characters
            Dictionary1.Add('$', @"\$");
            // Each escape starts with a backslash, so output is braced, e.g. '&' gives "{\&}".
            Dictionary1.Add('&', @"\&");
            Dictionary1.Add('#', @"\#");
            Dictionary1.Add('%', @"\%");
            // A lone tilde is a tie in TeX, so the literal tilde is the accent command with an
            // empty argument; the no-break space below maps to the bare ~.
            Dictionary1.Add('~', @"\~{}");
            // The angle brackets use text-mode commands rather than math mode, so '<' comes out as
            // "{\textless}".
            Dictionary1.Add('<', @"\textless");
            Dictionary1.Add('>', @"\textgreater");       
            Dictionary1.Add('‑', @"\hbox{-}");     // breakable version
            Dictionary1.Add('\u00A0', @"~");     // nobreak space
            Dictionary1.Add('^', @"\^{}");       // keyboard accent
            Dictionary1.Add('½', @"\textonehalf"); // 1/2
            Dictionary1.Add('¼', @"\textonequarter"); // 1/4 
            Dictionary1.Add('¾', @"\textthreequarters"); // 3/4 
        }
    }
}
