using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Alrivel.Menhir.SyntaxProcessing;
using Xunit;

namespace Menhir.Tests
{
    public class SyntaxTests : IDisposable
    {
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        public class Item
        {
            public string Name { get; set; }
            public decimal Price { get; set; }
        }

        public class Order
        {
            public string Name { get; set; }
            public decimal Total { get; set; }
            public string Note { get; set; }
            public string Qr { get; set; }
            public List<Item> Items { get; set; }
        }

        private class Injected : IExpressionInjectable
        {
            public List<FunctionDefinition> Functions { get; } = new List<FunctionDefinition>
            {
                new FunctionDefinition("Twice", (p, ev) => p.EvaluateByIndex<string>(0, ev) + p.EvaluateByIndex<string>(0, ev))
            };
        }

        private static ExpressionEvaluator Evaluator(decimal total)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var evaluator = new ExpressionEvaluator();
            evaluator.ScopeManager.Scope = new Order
            {
                Name = "Anna", Total = total, Note = "Pay to CH93 0076 2011 6238 5295 7 by Friday",
                Qr = string.Join("\r\n", "SPC", "0200", "1", "CH4431999123000889012", "S", "Robert Schneider AG", "Rue du Lac", "1268",
                    "2501", "Biel", "CH", "", "", "", "", "", "", "", "1949.75", "CHF", "S", "Pia Rutschmann", "Grosse Marktgasse", "28",
                    "9400", "Rorschach", "CH", "QRR", "210000000003139471430009017", "Order", "EPD", ""),
                Items = new List<Item> { new Item { Name = "Pen", Price = 3.5m }, new Item { Name = "Book", Price = 12m } }
            };
            evaluator.ScopeManager.Globals["Company"] = "Alrivel";
            return evaluator;
        }

        private static object Eval(ExpressionEvaluator evaluator, string text) => ExpressionObject.CreateAndEvaluate(evaluator, text);

        [Theory]
        [InlineData(500, "big")]
        [InlineData(50, "medium")]
        [InlineData(0, "none")]
        public void TemplateRunsOnlyTheFirstTrueBranchLoopsAndOutputs(int total, string branch)
        {
            const string template = "Hello <Output>{_.Name}</Output>! "
                + "<If Condition=\"$Gt({_.Total}, 100)\">big</If><ElseIf Condition=\"$Gt({_.Total}, 10)\">medium</ElseIf>"
                + "<ElseIf Condition=\"$Gt({_.Total}, 1)\">small</ElseIf><Else>none</Else> "
                + "<ForEach ElementName=\"item\" Elements=\"{_.Items}\">[<Output>{item.Name}={item.Price:0.00}</Output>]</ForEach>";
            var parser = new XmlSyntaxParser();
            parser.Parse(template);

            var text = new XmlSyntaxProcessor(Evaluator(total)).Execute(parser.Elements);

            Assert.Equal("Hello Anna! " + branch + " [Pen=3.50][Book=12.00]", text);

            var plain = new XmlSyntaxParser();
            plain.Parse("Hello <Output>{_.Name}</Output>, a<b");
            Assert.Equal("Hello Anna, a<b", new XmlSyntaxProcessor(Evaluator(total)).Execute(plain.Elements));
        }

        [Fact]
        public void ExpressionsResolveEntriesFormatsAndNestedFunctions()
        {
            var ev = Evaluator(50m);
            ev.Inject(new Injected());

            Assert.Equal("Dear Anna of Alrivel, 50.00", Eval(ev, "Dear {_.Name} of {@Company}, {_.Total:0.00}"));
            Assert.Equal("Book", Eval(ev, "{_.Items.1.Name}"));
            Assert.Equal("Anna'", Eval(ev, "{_.Name}'"));
            Assert.Equal("AN", Eval(ev, "$Upper($Substr({_.Name}, 0, 2))"));
            Assert.Equal("AnnaAnna", Eval(ev, "$Twice({_.Name})"));
            Assert.Equal(53.75m, Eval(ev, "$MathRound($MathMul({_.Total}, 1.075), 2)"));
            Assert.Equal(new DateTime(2024, 2, 29), Eval(ev, "$DateTimeAdd($ToDateTime('2024-01-31', 'yyyy-MM-dd'), 'months', 1)"));
            Assert.Equal("BOOK", Eval(ev, "$Join(',', $ForEach($Upper({_e.Name}), $Where($Gt({_e.Price}, 5), {_.Items})))"));
            Assert.Equal("PEN,BOOK", Eval(ev, "$Join(',', $ForEach($Upper({_e.Name}), {_.Items}))"));
            Assert.Equal("yes", Eval(ev, "$IfElse($Eq({_.Name}, 'anna'), 'yes', 'no')"));
            Assert.Equal("CH93 0076 2011 6238 5295 7", Eval(ev, "$Element('first', $DetectIban({_.Note}))"));
            Assert.Equal("12", Eval(ev, "$PatternEx('12 CHF', '@value@ CHF', 'first')"));
            Assert.Equal(true, Eval(ev, "$IsValid('iban', 'CH93 0076 2011 6238 5295 7')"));
            Assert.Equal(false, Eval(ev, "$IsValid('iban', 'CH94 0076 2011 6238 5295 7')"));
            Assert.Equal(true, Eval(ev, "$CanParse('spc', {_.Qr})"));
        }

        [Fact]
        public void UnknownFunctionAndMissingEntryThrowTheirOwnExceptions()
        {
            var ev = Evaluator(1m);
            Assert.Throws<FunctionException>(() => Eval(ev, "$Nope({_.Name})"));
            Assert.Throws<MissingExpressionObjectException>(() => Eval(ev, "{nobody.Name}"));
            Assert.Throws<MissingExpressionObjectException>(() => Eval(ev, "{@Nobody}"));
            Assert.Throws<FieldAccessorNotFoundException>(() => Eval(ev, "{_.Nothing}"));
        }
    }
}
